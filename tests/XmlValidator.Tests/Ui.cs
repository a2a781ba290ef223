// Drives the programs' windows as a user would: modal dialogs are answered from a timer, since
// ShowDialog blocks the test thread until they close.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Xunit.Abstractions;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("WatcherTestsFirst", "XmlValidator.Tests")]

public class WatcherTestsFirst : ITestCollectionOrderer
{
    public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
        collections.OrderBy(c => c.DisplayName.EndsWith("WatcherTests") ? 0 : 1);
}

static class Ui
{
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    // A field of the object, or a static one when target is a Type, searched up the base types
    static FieldInfo Field(object target, string name)
    {
        for (var type = target as Type ?? target.GetType(); type != null; type = type.BaseType)
        {
            var field = type.GetField(name, Any);
            if (field != null) return field;
        }
        throw new MissingFieldException(name);
    }

    public static T Get<T>(object target, string name) => (T)Field(target, name).GetValue(target is Type ? null : target);

    public static object Call(object target, string name, params object[] args)
    {
        var type = target as Type ?? target.GetType();
        var method = type.GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length);
        try { return method.Invoke(target is Type ? null : target, args); }
        catch (TargetInvocationException e) { throw e.InnerException; }
    }

    public static void Set(object target, string name, object value) => Field(target, name).SetValue(target is Type ? null : target, value);

    // Runs the action; the n-th window it opens gets answers[n] (or is closed) and its text is returned.
    public static List<string> Modal(Action action, params Action<Form>[] answers)
    {
        var texts = new List<string>();
        var handled = new HashSet<Form>(Application.OpenForms.Cast<Form>());
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !handled.Contains(f));
            if (form == null) return;
            handled.Add(form);
            var message = form.GetType().GetField("msgbox_text", Any) ?? form.GetType().GetField("porukaText", Any);
            texts.Add(message != null ? (string)message.GetValue(form) : form.Text);
            if (texts.Count <= answers.Length && answers[texts.Count - 1] != null) answers[texts.Count - 1](form);
            else form.Close();
        };
        timer.Start();
        try { action(); Application.DoEvents(); }
        finally { timer.Stop(); timer.Dispose(); }
        return texts;
    }

    // Answers a file dialog: types the name into its file name box and presses Open or Save.
    public static Action<Form> File(string path) => form =>
    {
        var dialog = Get<object>(form, "owner");
        Get<ComboBox>(dialog, "fileNameComboBox").Text = path;
        Get<Button>(dialog, "openSaveButton").PerformClick();
    };

    public static Action<Form> Press(DialogResult result) => form => form.DialogResult = result;

    public static IEnumerable<Control> All(Control parent) =>
        parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

    public static string TempFile(string name, string content)
    {
        var path = Path.Combine(Path.GetTempPath(), "xmlvalidator-tests", name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        System.IO.File.WriteAllText(path, content);
        return path;
    }
}
