namespace Scrolly
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// A single line of horizontally scrolling text.
	/// </summary>
	public class cScrollCtrl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Timer oTmrScroll;
		private System.ComponentModel.IContainer components;

		private Color m_TextColor;
		private Color m_BackgndColor;
		private string m_strText;
		private string m_strPrefix;
		private int m_iPosition;
		private int m_iStep;
		private int m_iTextWidth;
		private Brush m_oBackgndBrush;
		private Brush m_oTextBrush;
		private Font m_oFont;

		/// ----------------------------------------------------
		///  Constructor
		/// ----------------------------------------------------
		public cScrollCtrl()
		{
			// Double buffering with all painting in WM_PAINT stops the text flickering while it
			// repaints every 40 ms.
			SetStyle(ControlStyles.DoubleBuffer, true);
			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);

			InitializeComponent();
			cScrollCtrl_SizeChanged(this, EventArgs.Empty);

			BackgndColor = Color.White;
			TextColor = Color.Blue;	
			m_strText = "";
			m_strPrefix = "";
			m_iPosition = 0;
			m_iTextWidth = 0;
			m_iStep = 5;

		}

		/// ----------------------------------------------------
		/// Clean up any resources being used.
		/// ----------------------------------------------------
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				if (components != null) 
				{
					components.Dispose();
				}				
				m_oBackgndBrush.Dispose();
				m_oTextBrush.Dispose();
				m_oFont.Dispose();
			}
			base.Dispose(disposing);
		}
		/// ---------------------------------------------------------
		/// Gets / sets the text to be displayed by the scroller
		/// Prefix is not included.
		/// ---------------------------------------------------------
		public string ScrollText
		{
			get
			{
				return m_strText;
			}
			set
			{
				m_strText = value;
			}
		}
		/// ---------------------------------------------------------
		/// Gets / sets the Prefix to be displayed in first position
		/// ---------------------------------------------------------
		public string Prefix
		{
			get
			{
				return m_strPrefix;
			}
			set
			{
				m_strPrefix = value;
			}
		}
		/// -------------------------------------------------
		/// Gets /sets the Background Color of the Scroller
		/// -------------------------------------------------
		public System.Drawing.Color BackgndColor
		{
			get
			{
				return m_BackgndColor;
			}
			set
			{
				m_BackgndColor = value;
				// A new brush is made on every colour change; the old one is disposed.
				if (m_oBackgndBrush != null)
					m_oBackgndBrush.Dispose();
				m_oBackgndBrush = new SolidBrush(m_BackgndColor);
			}
		}
		/// -------------------------------------------------
		/// Gets / sets the Text-Color of the scroller
		/// -------------------------------------------------
		public System.Drawing.Color TextColor
		{
			get
			{
				return m_TextColor;
			}
			set
			{
				m_TextColor = value;
				if (m_oTextBrush != null)
					m_oTextBrush.Dispose();
				m_oTextBrush = new SolidBrush(m_TextColor);
			}
		}
		/// --------------------------------------------------
		/// Gets /sets the Step size for display updates
		/// --------------------------------------------------
		public int Step
		{
			get
			{
				return m_iStep;
			}
			set
			{
				m_iStep = value;
			}
		}

	
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.oTmrScroll = new System.Windows.Forms.Timer(this.components);
			// 
			// oTmrScroll
			// 
			this.oTmrScroll.Enabled = true;
			this.oTmrScroll.Interval = 40;
			this.oTmrScroll.Tick += new System.EventHandler(this.oTmrScroll_Tick);
			// 
			// cScrollCtrl
			// 
			this.Name = "cScrollCtrl";
			this.Size = new System.Drawing.Size(336, 176);
			this.SizeChanged += new System.EventHandler(this.cScrollCtrl_SizeChanged);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScrollCtrl_Paint);
		}

		/// <summary>
		/// Each tick moves the text left by Step pixels. Once the whole string has gone off the
		/// left edge it restarts at the right edge, e.g. width 300 and text width 200: it resets
		/// when the position passes -200.
		/// </summary>
		private void oTmrScroll_Tick(object sender, System.EventArgs e)
		{
			m_iPosition -= m_iStep;
			// The width check skips the wrap until a paint has measured the text, so an empty line
			// keeps drifting left.
			if (m_iTextWidth > 0 && Math.Abs(m_iPosition) > m_iTextWidth 
				&& m_iPosition < 0)
			{
				m_iPosition = Width;
			}
			Invalidate();
		}

		private void ScrollCtrl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			string strDisplayText = "";
			// Without text the prefix is hidden as well, so an empty line shows only background.
			if (m_strText != "")
			{
				strDisplayText = m_strPrefix + m_strText;
			}

			Graphics graph = e.Graphics;
			Rectangle oBkRect = new Rectangle(0, 0, Width, Height);
			graph.FillRectangle(m_oBackgndBrush, oBkRect);
			// The huge layout width keeps MeasureString from wrapping, so the measured width is
			// the full single-line length used by the wrap test.
			SizeF szText =  graph.MeasureString(strDisplayText, m_oFont, 10000000);
			m_iTextWidth = (int)szText.Width;
			
			// Text is centred vertically on the font height, which SizeChanged derives from the
			// control height.
			graph.DrawString(strDisplayText, m_oFont, m_oTextBrush, m_iPosition, (Height - m_oFont.Height) / 2, StringFormat.GenericDefault);
		}
		
		/// ------------------------------------------------------
		/// Whenever size changes we update the font size as well
		/// ------------------------------------------------------
		private void cScrollCtrl_SizeChanged(object sender, System.EventArgs e)
		{
			// The constructor calls this once too, so a line that is never resized has a font. Very
			// small heights fall back to 10 points rather than a near-zero size.
			if (m_oFont != null)
				m_oFont.Dispose();
			if (Height < 2)
			{
				m_oFont = new Font("Arial", 10, FontStyle.Regular);
			}
			else
			{
				// Font size is two thirds of the height, e.g. a 60-pixel line gets 40.
				m_oFont = new Font("Arial", (Height /1.5f), FontStyle.Regular);
			}
		}
	}
}
