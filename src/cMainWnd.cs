/*
 * A Windows Forms window that searches a MySQL song table, marks songs as played or wished, and
 * sends the chosen "artist - title" text to a separate cScrollWnd window. The constructor creates
 * and shows that scroll window, and later handlers drive it through ScrollText, setColor, its
 * border style and its window state. Search results fill resultView, and the selected row's text
 * goes into labelSelected. The Anzeigen and Wunsch buttons read the selected row again, write to
 * the database and recolor the row: red for played, blue for wished. Every database method opens
 * its own connection, runs parameterized commands, and closes the connection before rethrowing any
 * failure wrapped in a new Exception.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;

namespace Scrolly
{
	/// <summary>
	/// Zusammenfassung für cMainWnd.
	/// </summary>
	public class cMainWnd : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox oTbText;
		private System.Windows.Forms.Button oBtnCommit;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuBeenden;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuVollbild;
		private System.Windows.Forms.MenuItem menuNormalBild;
		private System.Windows.Forms.ListView resultView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button btSuchen;
		private System.Windows.Forms.Label labelSelected;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuDatum;
		private System.Windows.Forms.TextBox tbDatum;
		private System.Windows.Forms.Button btDatum;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.ColorDialog colorDialog1;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuFarbe1;
		private System.Windows.Forms.MenuItem menuFarbe2;
		private System.Windows.Forms.MenuItem menuFarbe3;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuInitialisierung;
		private System.Windows.Forms.MenuItem menuGespielteZuruecksetzen;
		private System.Windows.Forms.MenuItem menuWuenscheZuruecksetzen;
		private System.Windows.Forms.MenuItem menuInitialisierungFreigeben;
		private System.Windows.Forms.Button btWish;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btAddTitle;
		private System.Windows.Forms.TextBox tbTitel;
		private System.Windows.Forms.TextBox tbInterpret;
		/// <summary>
		/// The scroll window that every display, color and text handler writes to; it lives as long
		/// as this form.
		/// </summary>
		private cScrollWnd m_oScrollWnd;
		private System.ComponentModel.Container components = null;

		public cMainWnd()
		{
			//
			// Erforderlich für die Windows Form-Designerunterstützung
			//
			InitializeComponent();

			// Created here rather than in Load because cMainWnd_Load already writes ScrollText,
			// and Load only fires once Application.Run shows this form.
			m_oScrollWnd = new cScrollWnd();
			m_oScrollWnd.Show();
		}

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer components only on an explicit dispose; the scroll window is not
			// disposed here.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Vom Windows Form Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.panel1 = new System.Windows.Forms.Panel();
			this.btDatum = new System.Windows.Forms.Button();
			this.tbDatum = new System.Windows.Forms.TextBox();
			this.btSuchen = new System.Windows.Forms.Button();
			this.labelSelected = new System.Windows.Forms.Label();
			this.oBtnCommit = new System.Windows.Forms.Button();
			this.oTbText = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.btWish = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuBeenden = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuVollbild = new System.Windows.Forms.MenuItem();
			this.menuNormalBild = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuDatum = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuFarbe1 = new System.Windows.Forms.MenuItem();
			this.menuFarbe2 = new System.Windows.Forms.MenuItem();
			this.menuFarbe3 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuInitialisierungFreigeben = new System.Windows.Forms.MenuItem();
			this.menuInitialisierung = new System.Windows.Forms.MenuItem();
			this.menuGespielteZuruecksetzen = new System.Windows.Forms.MenuItem();
			this.menuWuenscheZuruecksetzen = new System.Windows.Forms.MenuItem();
			this.resultView = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.panel2 = new System.Windows.Forms.Panel();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.btAddTitle = new System.Windows.Forms.Button();
			this.tbTitel = new System.Windows.Forms.TextBox();
			this.tbInterpret = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btDatum);
			this.panel1.Controls.Add(this.tbDatum);
			this.panel1.Controls.Add(this.btSuchen);
			this.panel1.Controls.Add(this.labelSelected);
			this.panel1.Controls.Add(this.oBtnCommit);
			this.panel1.Controls.Add(this.oTbText);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(812, 152);
			this.panel1.TabIndex = 3;
			// 
			// btDatum
			// 
			this.btDatum.Location = new System.Drawing.Point(712, 16);
			this.btDatum.Name = "btDatum";
			this.btDatum.Size = new System.Drawing.Size(88, 23);
			this.btDatum.TabIndex = 7;
			this.btDatum.Text = "Datum setzen";
			this.btDatum.Click += new System.EventHandler(this.btDatum_Click);
			// 
			// tbDatum
			// 
			this.tbDatum.Location = new System.Drawing.Point(600, 16);
			this.tbDatum.Name = "tbDatum";
			this.tbDatum.TabIndex = 6;
			this.tbDatum.Text = "Datum";
			// 
			// btSuchen
			// 
			this.btSuchen.Location = new System.Drawing.Point(328, 16);
			this.btSuchen.Name = "btSuchen";
			this.btSuchen.TabIndex = 5;
			this.btSuchen.Text = "S&uchen";
			this.btSuchen.Click += new System.EventHandler(this.btSuchen_Click);
			// 
			// labelSelected
			// 
			this.labelSelected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.labelSelected.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelSelected.ForeColor = System.Drawing.Color.Blue;
			this.labelSelected.Location = new System.Drawing.Point(8, 48);
			this.labelSelected.Name = "labelSelected";
			this.labelSelected.Size = new System.Drawing.Size(704, 23);
			this.labelSelected.TabIndex = 4;
			// 
			// oBtnCommit
			// 
			this.oBtnCommit.Location = new System.Drawing.Point(728, 48);
			this.oBtnCommit.Name = "oBtnCommit";
			this.oBtnCommit.TabIndex = 2;
			this.oBtnCommit.Text = "&Anzeigen";
			this.oBtnCommit.Click += new System.EventHandler(this.oBtnCommit_Click);
			// 
			// oTbText
			// 
			this.oTbText.Location = new System.Drawing.Point(8, 16);
			this.oTbText.Name = "oTbText";
			this.oTbText.Size = new System.Drawing.Size(304, 20);
			this.oTbText.TabIndex = 1;
			this.oTbText.Text = "";
			this.oTbText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.oTbText_KeyPress);
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBox1.Controls.Add(this.groupBox2);
			this.groupBox1.Controls.Add(this.btWish);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(812, 152);
			this.groupBox1.TabIndex = 8;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Suche";
			this.groupBox1.Enter += new System.EventHandler(this.groupBox1_Enter);
			// 
			// btWish
			// 
			this.btWish.Location = new System.Drawing.Point(520, 16);
			this.btWish.Name = "btWish";
			this.btWish.TabIndex = 0;
			this.btWish.Text = "&Wunsch";
			this.btWish.Click += new System.EventHandler(this.btWish_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem1,
																					  this.menuItem3,
																					  this.menuItem4,
																					  this.menuInitialisierung});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuBeenden});
			this.menuItem1.Text = "&Datei";
			// 
			// menuBeenden
			// 
			this.menuBeenden.Index = 0;
			this.menuBeenden.Text = "&Beenden";
			this.menuBeenden.Click += new System.EventHandler(this.menuBeenden_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuVollbild,
																					  this.menuNormalBild});
			this.menuItem3.Text = "&Anzeige";
			// 
			// menuVollbild
			// 
			this.menuVollbild.Index = 0;
			this.menuVollbild.Text = "&Vollbild";
			this.menuVollbild.Click += new System.EventHandler(this.menuVollbild_Click);
			// 
			// menuNormalBild
			// 
			this.menuNormalBild.Checked = true;
			this.menuNormalBild.Index = 1;
			this.menuNormalBild.Text = "&Normal";
			this.menuNormalBild.Click += new System.EventHandler(this.menuNormalBild_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 2;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuDatum,
																					  this.menuItem7,
																					  this.menuFarbe1,
																					  this.menuFarbe2,
																					  this.menuFarbe3,
																					  this.menuItem6,
																					  this.menuInitialisierungFreigeben});
			this.menuItem4.Text = "&Einstellungen";
			// 
			// menuDatum
			// 
			this.menuDatum.Index = 0;
			this.menuDatum.Text = "Datum festlegen";
			this.menuDatum.Click += new System.EventHandler(this.menuDatum_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 1;
			this.menuItem7.Text = "-";
			// 
			// menuFarbe1
			// 
			this.menuFarbe1.Index = 2;
			this.menuFarbe1.Text = "Farbe Laufschrift 1";
			this.menuFarbe1.Click += new System.EventHandler(this.menuFarbe1_Click);
			// 
			// menuFarbe2
			// 
			this.menuFarbe2.Index = 3;
			this.menuFarbe2.Text = "Farbe Laufschrift 2";
			this.menuFarbe2.Click += new System.EventHandler(this.menuFarbe2_Click);
			// 
			// menuFarbe3
			// 
			this.menuFarbe3.Index = 4;
			this.menuFarbe3.Text = "Farbe Laufschrift 3";
			this.menuFarbe3.Click += new System.EventHandler(this.menuFarbe3_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "-";
			// 
			// menuInitialisierungFreigeben
			// 
			this.menuInitialisierungFreigeben.Index = 6;
			this.menuInitialisierungFreigeben.Text = "Initialisierung freigeben";
			this.menuInitialisierungFreigeben.Click += new System.EventHandler(this.menuInitialisierungFreigeben_Click);
			// 
			// menuInitialisierung
			// 
			this.menuInitialisierung.Enabled = false;
			this.menuInitialisierung.Index = 3;
			this.menuInitialisierung.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.menuGespielteZuruecksetzen,
																					   this.menuWuenscheZuruecksetzen});
			this.menuInitialisierung.Text = "Initialisierung";
			// 
			// menuGespielteZuruecksetzen
			// 
			this.menuGespielteZuruecksetzen.Index = 0;
			this.menuGespielteZuruecksetzen.Text = "Gespielte Lieder zurücksetzen";
			this.menuGespielteZuruecksetzen.Click += new System.EventHandler(this.menuGespielteZuruecksetzen_Click);
			// 
			// menuWuenscheZuruecksetzen
			// 
			this.menuWuenscheZuruecksetzen.Index = 1;
			this.menuWuenscheZuruecksetzen.Text = "Wünsche zurücksetzen";
			this.menuWuenscheZuruecksetzen.Click += new System.EventHandler(this.menuWuenscheZuruecksetzen_Click);
			// 
			// resultView
			// 
			this.resultView.AllowColumnReorder = true;
			this.resultView.BackColor = System.Drawing.Color.WhiteSmoke;
			this.resultView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.columnHeader1,
																						 this.columnHeader2,
																						 this.columnHeader3,
																						 this.columnHeader4});
			this.resultView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.resultView.FullRowSelect = true;
			this.resultView.GridLines = true;
			this.resultView.Location = new System.Drawing.Point(0, 152);
			this.resultView.MultiSelect = false;
			this.resultView.Name = "resultView";
			this.resultView.Size = new System.Drawing.Size(812, 442);
			this.resultView.TabIndex = 4;
			this.resultView.View = System.Windows.Forms.View.Details;
			this.resultView.SelectedIndexChanged += new System.EventHandler(this.resultView_SelectedIndexChanged);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "#";
			this.columnHeader1.Width = 30;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Interpret";
			this.columnHeader2.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Titel";
			this.columnHeader3.Width = 300;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Album";
			this.columnHeader4.Width = 200;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.statusBar);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 594);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(812, 24);
			this.panel2.TabIndex = 5;
			// 
			// statusBar
			// 
			this.statusBar.Dock = System.Windows.Forms.DockStyle.Fill;
			this.statusBar.Location = new System.Drawing.Point(0, 0);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(812, 24);
			this.statusBar.TabIndex = 9;
			this.statusBar.Text = "Willkommen beim Riffgewitter";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this.btAddTitle);
			this.groupBox2.Controls.Add(this.tbTitel);
			this.groupBox2.Controls.Add(this.tbInterpret);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox2.Location = new System.Drawing.Point(3, 85);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(806, 64);
			this.groupBox2.TabIndex = 7;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Manuelle Eintragung";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(280, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 4;
			this.label2.Text = "Titel";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(48, 16);
			this.label1.TabIndex = 3;
			this.label1.Text = "Interpret";
			// 
			// btAddTitle
			// 
			this.btAddTitle.Location = new System.Drawing.Point(592, 32);
			this.btAddTitle.Name = "btAddTitle";
			this.btAddTitle.TabIndex = 2;
			this.btAddTitle.Text = "E&intragen";
			this.btAddTitle.Click += new System.EventHandler(this.btAddTitle_Click);
			// 
			// tbTitel
			// 
			this.tbTitel.Location = new System.Drawing.Point(280, 32);
			this.tbTitel.Name = "tbTitel";
			this.tbTitel.Size = new System.Drawing.Size(272, 20);
			this.tbTitel.TabIndex = 1;
			this.tbTitel.Text = "";
			// 
			// tbInterpret
			// 
			this.tbInterpret.Location = new System.Drawing.Point(8, 32);
			this.tbInterpret.Name = "tbInterpret";
			this.tbInterpret.Size = new System.Drawing.Size(248, 20);
			this.tbInterpret.TabIndex = 0;
			this.tbInterpret.Text = "";
			// 
			// cMainWnd
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(812, 618);
			this.Controls.Add(this.resultView);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.MaximumSize = new System.Drawing.Size(820, 665);
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(820, 565);
			this.Name = "cMainWnd";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Scrolly 1.4.2";
			this.Load += new System.EventHandler(this.cMainWnd_Load);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Der Haupteinstiegspunkt für die Anwendung.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Blocks until this form closes, and closing it ends the message loop, which takes the
			// scroll window down with the application.
			Application.Run(new cMainWnd());
		}



		/// <summary>
		/// Sends the label text to the scroll window whether or not a row is selected. Because the
		/// label is cleared afterwards, a second press without reselecting sends an empty string.
		/// </summary>
		private void oBtnCommit_Click(object sender, System.EventArgs e)
		{
			m_oScrollWnd.ScrollText = labelSelected.Text;
			if (resultView.SelectedIndices.Count != 0)
			{
				ListViewItem lvi = resultView.Items[resultView.SelectedIndices[0]]; 
				// SubItems[0] is the running number, so 1 and 2 are interpret and titel as shown
				// in the list.
				addToPlaylist(lvi.SubItems[1].Text, lvi.SubItems[2].Text);
				lvi.ForeColor = Color.Red;
			}
			labelSelected.Text = "";
		}


		/// <summary>
		/// Full screen and normal are kept mutually exclusive by flipping both check marks
		/// together.
		/// </summary>
		private void menuVollbild_Click(object sender, System.EventArgs e)
		{
			m_oScrollWnd.FormBorderStyle = FormBorderStyle.None;
			m_oScrollWnd.WindowState = FormWindowState.Maximized;
			menuNormalBild.Checked = false;
			menuVollbild.Checked = true;
		}

		private void menuNormalBild_Click(object sender, System.EventArgs e)
		{
			m_oScrollWnd.FormBorderStyle = FormBorderStyle.Fixed3D;
			m_oScrollWnd.WindowState = FormWindowState.Normal;
			// Restores a fixed 394x307 size, because leaving the maximized state alone does not
			// reset the size the window had.
			m_oScrollWnd.Height = 307;
			m_oScrollWnd.Width = 394;
			menuNormalBild.Checked = true;
			menuVollbild.Checked = false;
		}

		private void menuBeenden_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void oTbText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter starts the search; setting Handled stops the key from reaching the single-line
			// box.
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				search();
			}
		}

		private void search()
		{
			if (oTbText.TextLength > 0)
			{
				// Cleared before querying, so if the query throws, the list is left empty.
				resultView.Items.Clear();
				MySqlConnection w_MySqlConnection;
				DataSet w_oDataSet;
				DataRow w_DataRow;
				MySqlDataAdapter w_MySqlDataAdapter;
				
				ListViewItem lvi;
				string sQueryString;
				string sSearchText = oTbText.Text;
				string [] sSplitedSearchStrings;
				string sWhereString;
				int i;

				w_MySqlConnection = new MySqlConnection();
				w_MySqlConnection.ConnectionString = "Database=cds;Data Source=localhost;User Id=root;Password=YOUR_PASSWORD";
				w_MySqlConnection.Open();

				sSplitedSearchStrings = sSearchText.Split(' ');

				sWhereString = "(interpret LIKE @p0 or titel LIKE @p0)";

				if (sSplitedSearchStrings.Length > 1) 
				{
					for (i = 1; i < sSplitedSearchStrings.Length; i++)
					{
						sWhereString += " AND (interpret LIKE @p" + i + " or titel LIKE @p" + i + ")";
					}
				}

				sQueryString = "SELECT interpret, titel, album, played, wished FROM daten WHERE " +sWhereString+ ";";
				
				try
				{ 
					w_MySqlDataAdapter = new MySqlDataAdapter();
					w_oDataSet = new DataSet();
					w_MySqlDataAdapter.SelectCommand = new MySqlCommand(sQueryString,w_MySqlConnection);
					// Parameter i here lines up with the @p index the WHERE loop used for word i.
					for (i = 0; i < sSplitedSearchStrings.Length; i++)
						w_MySqlDataAdapter.SelectCommand.Parameters.AddWithValue("@p" + i, "%" + sSplitedSearchStrings[i] + "%");
					w_MySqlDataAdapter.Fill(w_oDataSet);

					// ItemArray follows the SELECT order: 0 interpret, 1 titel, 2 album, 3 played,
					// 4 wished. A NULL in the first three is DBNull, which fails the string cast
					// and ends up in the wrapped exception.
					for (i  = 0; i < w_oDataSet.Tables[0].Rows.Count; i++)
					{
						w_DataRow = w_oDataSet.Tables[0].Rows[i];
							lvi = new ListViewItem((i + 1).ToString());
							lvi.SubItems.Add((string)w_DataRow.ItemArray[0]);
							lvi.SubItems.Add((string)w_DataRow.ItemArray[1]);
							lvi.SubItems.Add((string)w_DataRow.ItemArray[2]);
							// Wished is tested before played, so a row with both flags set ends up
							// red.
							if (w_DataRow.ItemArray[4].ToString() == "1")
								lvi.ForeColor = System.Drawing.Color.Blue;
							if (w_DataRow.ItemArray[3].ToString() == "1")
								lvi.ForeColor = System.Drawing.Color.Red;
							// Zero-based index, so rows numbered 1, 3, 5 get the gray background
							// and 2, 4, 6 get white.
							if (i % 2 == 0)
								lvi.BackColor = System.Drawing.Color.FromArgb(230,230,230);
							else lvi.BackColor = System.Drawing.Color.White;
							resultView.Items.Add(lvi);
					}
				}
				catch (System.Exception excep)
				{
					w_MySqlConnection.Close();
					throw new System.Exception("search(): Lesen der Tabelle fehlgeschlagen", excep);
				}

				w_MySqlConnection.Close();
	
			}
			// Also runs for empty input, where it reports the count of the list that was left
			// untouched.
			statusBar.Text = resultView.Items.Count + " Einträge gefunden";
		}

		private void btSuchen_Click(object sender, System.EventArgs e)
		{
			search();
		}

		/// <summary>
		/// Losing the selection leaves the label unchanged, so the last chosen song stays ready for
		/// Anzeigen.
		/// </summary>
		private void resultView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (resultView.SelectedIndices.Count != 0)
			{
				ListViewItem lvi = resultView.Items[resultView.SelectedIndices[0]]; 
				labelSelected.Text = lvi.SubItems[1].Text + " - " +  lvi.SubItems[2].Text;
			}
		}

		/// <summary>
		/// Logs "interpret - title" with the server's NOW() into playlist, then sets played=1 on
		/// every daten row whose interpret and titel match exactly. The adapter only holds the
		/// commands, which run directly through ExecuteNonQuery. The two statements run without a
		/// transaction, so a failed update leaves the insert in place.
		/// </summary>
		private void addToPlaylist(string sInterpret, string sTitle)
		{
			MySqlConnection w_MySqlConnection;

			w_MySqlConnection = new MySqlConnection();
			w_MySqlConnection.ConnectionString = "Database=cds;Data Source=localhost;User Id=root;Password=YOUR_PASSWORD";
			w_MySqlConnection.Open();


			MySqlDataAdapter w_MySqlDataAdapter;

			string sQueryString;
		
			sQueryString = "INSERT INTO playlist (titel, timeplayed) VALUES(@titel, NOW());";
		
			try
			{ 
				w_MySqlDataAdapter = new MySqlDataAdapter();
				w_MySqlDataAdapter.InsertCommand = new MySqlCommand(sQueryString,w_MySqlConnection);
				w_MySqlDataAdapter.InsertCommand.Parameters.AddWithValue("@titel", sInterpret + " - " + sTitle);
				w_MySqlDataAdapter.InsertCommand.ExecuteNonQuery();
			}
			catch (System.Exception excep)
			{
				w_MySqlConnection.Close();
				throw new System.Exception("cMySqlConnection.ReadTable(): Lesen der Tabelle fehlgeschlagen", excep);
			}

			sQueryString = "UPDATE daten SET played = 1 WHERE interpret = @interpret AND titel = @titel;";

			try
			{
				// Reuses the adapter from the first block; it is always assigned here, because a
				// failure there has already rethrown.
				w_MySqlDataAdapter.UpdateCommand = new MySqlCommand(sQueryString,w_MySqlConnection);
				w_MySqlDataAdapter.UpdateCommand.Parameters.AddWithValue("@interpret", sInterpret);
				w_MySqlDataAdapter.UpdateCommand.Parameters.AddWithValue("@titel", sTitle);
				w_MySqlDataAdapter.UpdateCommand.ExecuteNonQuery();
			}
			catch (System.Exception excep)
			{
				w_MySqlConnection.Close();
				throw new System.Exception("Insert fehlgeschlagen!", excep);
			}
		
			w_MySqlConnection.Close();
		}

		/// <summary>
		/// Writes the title together with the date text from tbDatum and a time string. The parts
		/// of the time string are concatenated with no separators or zero padding, so month 3, day
		/// 7, hour 9 and minute 5 append as "3795" after the year.
		/// </summary>
		private void addToPlaylist(string sTitle)
		{
			MySqlConnection w_MySqlConnection;

			w_MySqlConnection = new MySqlConnection();
			w_MySqlConnection.ConnectionString = "Database=cds;Data Source=localhost;User Id=root;Password=YOUR_PASSWORD";
			w_MySqlConnection.Open();

			MySqlDataAdapter w_MySqlDataAdapter;

			DateTime oNow = DateTime.Now;

			string sQueryString = "INSERT INTO playlist (titel, datum, uhrzeit) VALUES(@titel, @datum, @uhrzeit);";
			
			try
			{ 
				w_MySqlDataAdapter = new MySqlDataAdapter();
				w_MySqlDataAdapter.InsertCommand = new MySqlCommand(sQueryString,w_MySqlConnection);
				w_MySqlDataAdapter.InsertCommand.Parameters.AddWithValue("@titel", sTitle);
				// Reads the text box directly, so whatever the date editor holds at that moment is
				// stored.
				w_MySqlDataAdapter.InsertCommand.Parameters.AddWithValue("@datum", tbDatum.Text);
				w_MySqlDataAdapter.InsertCommand.Parameters.AddWithValue("@uhrzeit", oNow.Year + "" + oNow.Month + "" + oNow.Day + "" + oNow.Hour + "" + oNow.Minute);
				w_MySqlDataAdapter.InsertCommand.ExecuteNonQuery();
			}
			catch (System.Exception excep)
			{
				w_MySqlConnection.Close();
				throw new System.Exception("cMySqlConnection.ReadTable(): Lesen der Tabelle fehlgeschlagen", excep);
			}

			w_MySqlConnection.Close();
		}

		private void menuDatum_Click(object sender, System.EventArgs e)
		{
			tbDatum.Visible = true;
			btDatum.Visible = true;
		}

		/// <summary>
		/// Only hides the editor; the edited text stays in tbDatum, which is where
		/// addToPlaylist(string) reads it.
		/// </summary>
		private void btDatum_Click(object sender, System.EventArgs e)
		{
			tbDatum.Visible = false;
			btDatum.Visible = false;
		}

		private void cMainWnd_Load(object sender, System.EventArgs e)
		{
			tbDatum.Visible = false;
			btDatum.Visible = false;

			DateTime oNow = DateTime.Now;

			// Builds the default date as D.M.YYYY with no padding, so day 7 of month 3 starts
			// "7.3.".
			tbDatum.Text = oNow.Day.ToString() + "." + oNow.Month.ToString() + "." + oNow.Year.ToString();
			
			m_oScrollWnd.ScrollText = "Riffgewitter " +tbDatum.Text;
			m_oScrollWnd.ScrollText = "";
		}

		/// <summary>
		/// The index passed to setColor picks which of the scroll window's colors (0, 1 or 2)
		/// changes. Cancel leaves it as it was. The shared dialog preselects the last color picked.
		/// </summary>
		private void menuFarbe1_Click(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK)
				m_oScrollWnd.setColor(0, colorDialog1.Color);
		}

		private void menuFarbe2_Click(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK)
				m_oScrollWnd.setColor(1, colorDialog1.Color);		
		}

		private void menuFarbe3_Click(object sender, System.EventArgs e)
		{
			if (colorDialog1.ShowDialog() == DialogResult.OK)
				m_oScrollWnd.setColor(2, colorDialog1.Color);	
		}

		/// <summary>
		/// Toggles whether the Initialisierung menu, which starts disabled, can be used, so the
		/// reset commands need this extra step first.
		/// </summary>
		private void menuInitialisierungFreigeben_Click(object sender, System.EventArgs e)
		{
			if (menuInitialisierungFreigeben.Checked == false)
			{
				menuInitialisierung.Enabled = true;
				menuInitialisierungFreigeben.Checked = true;
			}
			else 
			{
				menuInitialisierung.Enabled = false;
				menuInitialisierungFreigeben.Checked = false;
			}
		}

		/// <summary>
		/// Clears the played flag in the whole table; rows already in the list keep their red color
		/// until the next search.
		/// </summary>
		private void menuGespielteZuruecksetzen_Click(object sender, System.EventArgs e)
		{
			MySqlConnection w_MySqlConnection;

			w_MySqlConnection = new MySqlConnection();
			w_MySqlConnection.ConnectionString = "Database=cds;Data Source=localhost;User Id=root;Password=YOUR_PASSWORD";
			w_MySqlConnection.Open();


			MySqlDataAdapter w_MySqlDataAdapter;

			string sQueryString;
		
			sQueryString = "UPDATE daten SET played = 0 WHERE played = 1;";
		

			try
			{
				w_MySqlDataAdapter = new MySqlDataAdapter();
				w_MySqlDataAdapter.UpdateCommand = new MySqlCommand(sQueryString,w_MySqlConnection);
				w_MySqlDataAdapter.UpdateCommand.ExecuteNonQuery();
			}
			catch (System.Exception excep)
			{
				w_MySqlConnection.Close();
				throw new System.Exception("Zurücksetzen der Gespielten Lieder fehlgeschlagen!", excep);
			}
		
			w_MySqlConnection.Close();

			statusBar.Text = "Alle gespielten Lieder wurden demarkiert.";
		}

		private void menuWuenscheZuruecksetzen_Click(object sender, System.EventArgs e)
		{
			MySqlConnection w_MySqlConnection;

			w_MySqlConnection = new MySqlConnection();
			w_MySqlConnection.ConnectionString = "Database=cds;Data Source=localhost;User Id=root;Password=YOUR_PASSWORD";
			w_MySqlConnection.Open();

			MySqlDataAdapter w_MySqlDataAdapter;
			string sQueryString;
		
			// Besides clearing the flag, this resets timewished to MySQL's zero datetime.
			sQueryString = "UPDATE daten SET wished = 0, timewished = '0000-00-00 00:00:00' WHERE wished = 1;";
		

			try
			{
				w_MySqlDataAdapter = new MySqlDataAdapter();
				w_MySqlDataAdapter.UpdateCommand = new MySqlCommand(sQueryString,w_MySqlConnection);
				w_MySqlDataAdapter.UpdateCommand.ExecuteNonQuery();
			}
			catch (System.Exception excep)
			{
				w_MySqlConnection.Close();
				throw new System.Exception("Zurücksetzen der Gespielten Lieder fehlgeschlagen!", excep);
			}
		
			w_MySqlConnection.Close();

			statusBar.Text = "Alle Musik-Wünsche wurden demarkiert.";
		}

		/// <summary>
		/// Recolors the row blue even if it was red; the database keeps played=1, so the next
		/// search shows it red again.
		/// </summary>
		private void btWish_Click(object sender, System.EventArgs e)
		{
			if (resultView.SelectedIndices.Count != 0)
			{
				ListViewItem lvi = resultView.Items[resultView.SelectedIndices[0]]; 
				addToWishlist(lvi.SubItems[1].Text, lvi.SubItems[2].Text);
				lvi.ForeColor = Color.Blue;
			}
			labelSelected.Text = "";
		}

		/// <summary>
		/// Marks every daten row with an exact interpret and titel match as wished and stamps it
		/// with the server's NOW().
		/// </summary>
		private void addToWishlist(string sInterpret, string sTitel)
		{
			MySqlConnection w_MySqlConnection;

			w_MySqlConnection = new MySqlConnection();
			w_MySqlConnection.ConnectionString = "Database=cds;Data Source=localhost;User Id=root;Password=YOUR_PASSWORD";
			w_MySqlConnection.Open();

			MySqlDataAdapter w_MySqlDataAdapter;

			string sQueryString;
		
			sQueryString = "UPDATE daten SET wished = 1, timewished = NOW() WHERE interpret = @interpret AND titel = @titel;";

			try
			{
				w_MySqlDataAdapter = new MySqlDataAdapter();
				w_MySqlDataAdapter.UpdateCommand = new MySqlCommand(sQueryString,w_MySqlConnection);
				w_MySqlDataAdapter.UpdateCommand.Parameters.AddWithValue("@interpret", sInterpret);
				w_MySqlDataAdapter.UpdateCommand.Parameters.AddWithValue("@titel", sTitel);
				w_MySqlDataAdapter.UpdateCommand.ExecuteNonQuery();
			}
			catch (System.Exception excep)
			{
				w_MySqlConnection.Close();
				throw new System.Exception("Hinzufügen eines Musikwunsches fehlgeschlagen!", excep);
			}
		
			w_MySqlConnection.Close();

			statusBar.Text = "Der Musik-Wunsch wurde eingetragen.";
		}

		private void groupBox1_Enter(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Adds the row only to the on-screen list, numbered one past the current count with "-" as
		/// album. It reaches the database only via Anzeigen, whose played update then finds no
		/// daten row unless one already matches.
		/// </summary>
		private void btAddTitle_Click(object sender, System.EventArgs e)
		{
			ListViewItem lvi = new ListViewItem((resultView.Items.Count + 1).ToString());
			lvi.SubItems.Add(tbInterpret.Text);
			lvi.SubItems.Add(tbTitel.Text);
			lvi.SubItems.Add("-");
			resultView.Items.Add(lvi);
		}
	}
}
