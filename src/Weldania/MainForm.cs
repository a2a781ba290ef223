/*
 * Checks an XML file against an XSD schema in a small window and reports the result in message
 * boxes. Main stores two optional command-line paths in static fields before the form is built, so
 * the constructor can show them. The browse buttons open a file dialog whose FileOk handler writes
 * the chosen path into those same statics. Validate2 resets the shared error state, reads the
 * document through a validating reader and relies on ValidationHandler to collect each schema
 * error.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel; 
using System.Xml;

namespace Weldania
{
   public class MainForm : Form
   {
	  
	/// <summary>
	/// isValid and ErrorMessage are shared between the Validate methods and ValidationHandler.
	/// </summary>
	static bool isValid			= true; 
	/// <summary>
	/// Set only when exactly two arguments are given, such as "a.xml a.xsd"; any other count leaves
	/// the paths empty.
	/// </summary>
	static bool argsExist			= false;
	static string xmlFile 		= "";
	static string xsdFile 		= "";
	static string ErrorMessage 	= "";

	Button btn1;
	Button btn2;
	Button btn3;
	Button btn4;
	Label label1;
	Label label2;
	TextBox textBox1;
	TextBox textBox2;
	
	/// <summary>
	/// Reading does not stop here, so every schema error is appended to ErrorMessage, one per line.
	/// </summary>
	public static void ValidationHandler(object sender, System.Xml.Schema.ValidationEventArgs args)
	{
		isValid = false;
		ErrorMessage = ErrorMessage + args.Message + "\r\n";
	}
	
	public static void Validate2(String strXMLDoc, String xmlSchemaFile)
	{
		XmlTextReader xr = null;
		try
		{
			// The statics outlive a single click, so without this reset one failed run would mark
			// every later file as faulty.
			isValid=true;
			ErrorMessage = "";
			xr = new XmlTextReader(strXMLDoc);

			XmlValidatingReader xrv = 
				new System.Xml.XmlValidatingReader(xr);

			xrv.ValidationEventHandler += new 
				System.Xml.Schema.ValidationEventHandler(ValidationHandler);

			// With a null namespace, the schema's own targetNamespace is used. The empty Read loop
			// that follows drives validation of every node.
			xrv.Schemas.Add(null, xmlSchemaFile);

			while(xrv.Read());
		
			xrv.Close();
			xr.Close();
		
			if (!isValid)
				MessageBox.Show("Fehler im XML-File "+xmlFile +"!\r\n"+ ErrorMessage,"XML Validator");
				else
				MessageBox.Show("Die XML-Datei "+xmlFile +" ist fehlerfrei!","XML Validator");
		}
		catch(Exception e)
		{
				// Errors that stop reading, such as malformed XML or a missing file, land here, so
				// only the exception message is shown.
				MessageBox.Show("Fehler im XML-File "+xmlFile +"!\r\n"+ e.Message,"XML Validator");
		}
		finally
		{
			// The finally block releases the file on the exception path too.
			if (xr != null) xr.Close();
		}
	}
	
	
	public static void Validate(String strXMLDoc, String xmlSchemaFile)
	{
		FileStream fs = null;
		try
		{
			isValid=true;
			ErrorMessage = "";
			fs = File.Open(strXMLDoc, FileMode.Open);
		
			XmlTextReader xr = new XmlTextReader(fs);
			
			XmlValidatingReader xrv = new System.Xml.XmlValidatingReader(xr);
		
		
			xrv.ValidationType = ValidationType.Schema;
			
			xrv.Schemas.Add(null, xmlSchemaFile);
			
			xrv.ValidationEventHandler += new 
				System.Xml.Schema.ValidationEventHandler(ValidationHandler);

			XmlDocument mXmlDoc = new XmlDocument();
		
			// Load pulls the whole document through the validating reader, so schema errors reach
			// ValidationHandler during this call.
			mXmlDoc.Load(xrv);
			if (!isValid)
				MessageBox.Show("Fehler im XML-File "+xmlFile +"!\r\n"+ ErrorMessage);
			else
				MessageBox.Show("Die XML-Datei "+xmlFile +" ist fehlerfrei!");
		}
		catch(Exception e)
		{
			MessageBox.Show("Fehler im XML-File "+xmlFile +"!\r\n"+ e.Message);
		}
		finally
		{
			if (fs != null) fs.Close();
		}
	}
	
	[STAThread]
	public static void Main(string[] args)
	{
		if(args.Length==2)
		{
			argsExist = true;
			xmlFile = args[0];
			xsdFile = args[1];
		}
		// The paths are set before the form exists because the constructor reads them.
		Application.Run(new MainForm() );
	}
	
	/// <summary>
	/// A fileType of 1 picks the XML file. Any other value picks the schema.
	/// </summary>
	private static void SelectFiles(int fileType)
	{
	
		string dir = Directory.GetCurrentDirectory();

		OpenFileDialog xmlDlg = new OpenFileDialog();
		xmlDlg.InitialDirectory = dir;
		
		if(fileType == 1)
		{
			xmlDlg.Title = "Bitte die XML-Datei auswählen";
			xmlDlg.DefaultExt="xml";
			xmlDlg.FileOk += new CancelEventHandler(fileDlg_XML_Ok);
		}
		else
		{
			xmlDlg.Title = "Bitte die Schema-Datei (*.xsd) auswählen";
			xmlDlg.DefaultExt="xsd";
			xmlDlg.FileOk += new CancelEventHandler(fileDlg_XSD_Ok);
		}
		
		// ShowDialog blocks until the dialog closes. On cancel, FileOk never fires and the stored
		// path keeps its old value.
		xmlDlg.ShowDialog();
		xmlDlg.Dispose();
	}
	
	private static void fileDlg_XML_Ok(object sender, CancelEventArgs e)
	{
		try
		{
			// The empty catch swallows a failed cast or read and leaves xmlFile unchanged.
			xmlFile = (sender as OpenFileDialog).FileName;
		}
		catch
		{		
		}
	}

	private static void fileDlg_XSD_Ok(object sender, CancelEventArgs e)
	{
		try
		{

			xsdFile = (sender as OpenFileDialog).FileName;
		}
		catch
		{		
		}
	}

      // Konstruktor zum Initialisieren der Dialoge
      public MainForm()
      {
			// Allgemeine Parameter wie Titel
    		Text="XML Validator";
         	Size=new System.Drawing.Size(585,145);

         	// Zentriert das Formular auf dem Bildschirm
         	CenterToScreen();
		label1 = new Label();
		label1.Text="XML-Datei (.xml): ";
		label1.Location = new Point(20,20);
		label1.Size = new Size(140,20);
		
		textBox1 = new TextBox();
		textBox1.ReadOnly = true;
		// The text boxes start empty unless Main received exactly two arguments.
		if(argsExist == true)
			textBox1.Text = xmlFile;
		else
			textBox1.Text = "";
		textBox1.Location = new Point(162,20);
		textBox1.Size = new Size(300,20);
		
		btn1 = new Button();
		btn1.Text = "Datei auswählen";
		btn1.Location = new Point(470,20);
		btn1.Size = new Size(100,23);
		
		label2 = new Label();
		label2.Text="XML-Schema-Datei (.xsd): ";
		label2.Location = new Point(20,45);
		label2.Size = new Size(140,20);
		
		textBox2 = new TextBox();
		textBox2.ReadOnly = true;
		if(argsExist == true)
			textBox2.Text = xsdFile;
		else
			textBox2.Text = "";
		textBox2.Location = new Point(162,45);
		textBox2.Size = new Size(300,20);
		
		btn2 = new Button();
		btn2.Text = "Datei auswählen";
		btn2.Location = new Point(470,45);
		btn2.Size = new Size(100,23);
		
		btn3 = new Button();
		btn3.Text = "Validieren";
		btn3.Location = new Point(155,85);
		btn3.Size = new Size(100,23);
		
		btn4 = new Button();
		btn4.Text = "Beenden";
		btn4.Location = new Point(270,85);
		btn4.Size = new Size(100,23);

		Controls.Add(label1);
		Controls.Add(label2);
		Controls.Add(textBox1);
		Controls.Add(btn1);
		Controls.Add(textBox2);
		Controls.Add(btn2);
		Controls.Add(btn3);
		Controls.Add(btn4);
		btn1.Click += new System.EventHandler(this.Btn1_Clicked);
		btn2.Click += new System.EventHandler(this.Btn2_Clicked);
		btn3.Click += new System.EventHandler(this.Btn3_Clicked);
		btn4.Click += new System.EventHandler(this.Btn4_Clicked);
      }
      
      protected override void OnPaint(PaintEventArgs e)
      {
         base.OnPaint(e);
         Graphics g = e.Graphics;
         Pen myPen = new Pen(Color.Black, 2);
	 // Draws a 2-pixel separator at y=75, between the file rows at y 20 and 45 and the buttons at
	 // y 85.
	 g.DrawLine(myPen,10,75,575,75);
         myPen.Dispose();
      }

	public void Btn3_Clicked(	Object ob, EventArgs e )
	{	
		// The XML path is checked first, so only one prompt appears when both paths are missing.
		if(xmlFile.Length == 0)
      			MessageBox.Show("Bitte eine XML-Datei auswählen","XML Validator");
      		else if(xsdFile.Length == 0)
      			MessageBox.Show("Bitte eine XML-Schema-Datei auswählen","XML Validator");
      		else
			Validate2(xmlFile,xsdFile);      
	}
	
	public void Btn2_Clicked(	Object ob, EventArgs e )
	{	
  		// Datei auswählen
		SelectFiles(2);
		// If the dialog was cancelled, this shows the previous value.
		textBox2.Text=xsdFile;
	}
	
	public void Btn1_Clicked(	Object ob, EventArgs e )
	{	
  		// Datei auswählen
		SelectFiles(1);
		textBox1.Text=xmlFile;
	}

	public void Btn4_Clicked(	Object ob, EventArgs e )
	{	
     		Close();
	}		
   }
 }
