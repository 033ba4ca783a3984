/*
 * Stacks three scrolling lines of equal height and shifts text through them as a short history: a
 * new text enters the top line, the top line's text moves to the middle and the middle's to the
 * bottom. The lines differ in prefix, speed and text colour. Layout happens only in the size
 * handler.
 */
namespace Scrolly
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Three stacked scroller lines; new text enters the first line
	/// and older text moves down.
	/// </summary>
	public class cTripleScrolly : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Index 0 is the top line with the newest text, index 2 the bottom line with the oldest.
		/// </summary>
		private cScrollCtrl[] m_oScrolly;
		private System.ComponentModel.Container components = null;

		/// --------------------------------------------------
		/// Constructor
		/// --------------------------------------------------
		public cTripleScrolly()
		{
			InitializeComponent();
			m_oScrolly = new cScrollCtrl[3];
			for (int i = 0; i < 3; i++)
			{
				m_oScrolly[i] = new cScrollCtrl();
				// The text colour set here is replaced for every line further down, so only the
				// black background from this loop remains.
				m_oScrolly[i].TextColor = Color.LightCoral;
				m_oScrolly[i].BackgndColor = Color.Black;
				Controls.Add(m_oScrolly[i]);
			}

			m_oScrolly[0].Prefix = "Gleich: ";
			m_oScrolly[1].Prefix = "Jetzt: ";
			m_oScrolly[2].Prefix = "Eben: ";

			// Steps are pixels moved per 40 ms timer tick, so the top line moves at 100 pixels per
			// second and the bottom line three times as fast.
			m_oScrolly[0].Step = 4;
			m_oScrolly[1].Step = 8;
			m_oScrolly[2].Step = 12;

			m_oScrolly[0].TextColor = Color.Yellow;
			m_oScrolly[1].TextColor = Color.Green;
			m_oScrolly[2].TextColor = Color.Red;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		/// ---------------------------------------------------
		/// Sets the Scrolly Text (write only)
		/// ---------------------------------------------------
		public string ScrollText
		{
			set
			{
				// Copying from the bottom up lets each line read its upper neighbour before that
				// is overwritten; the bottom line's old text is dropped. Writing A then B leaves
				// B, A and an empty line.
				m_oScrolly[2].ScrollText = m_oScrolly[1].ScrollText;
				m_oScrolly[1].ScrollText = m_oScrolly[0].ScrollText;
				m_oScrolly[0].ScrollText = value;  
			}
		}
		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.Name = "cTripleScrolly";
			this.Size = new System.Drawing.Size(288, 150);
			this.SizeChanged += new System.EventHandler(this.cTripleScrolly_SizeChanged);
		}
		#endregion

		private void cTripleScrolly_SizeChanged(object sender, System.EventArgs e)
		{
			// Integer division can leave one or two pixels unused: 151 gives three 50-pixel lines.
			// Setting each Height also rescales that line's font to Height / 1.5, about 33 points
			// here.
			int iHeight = (ClientRectangle.Height/3);
			for (int i = 0; i < 3; i++)
			{
				m_oScrolly[i].Left = 0;
				m_oScrolly[i].Top = i * iHeight;
				m_oScrolly[i].Height = iHeight;
				m_oScrolly[i].Width = ClientRectangle.Width;
			}

		}
		/// ---------------------------------------------------
		/// Sets a Color in the scrollbar
		/// ---------------------------------------------------
		public void setColor(int ID, Color farbe)
		{
			// IDs 0 to 2 pick the top to bottom line; 3 or more changes nothing.
			if (ID < 3)
			{
				m_oScrolly[ID].TextColor = farbe;
			}
		}

	}

}
