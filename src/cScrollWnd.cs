/*
 * A form that fills its client area with the three-line scroller and forwards text and colour
 * settings to it unchanged. The scroller is created after InitializeComponent and docked to fill,
 * so it follows every resize of the window.
 */
namespace Scrolly
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Window hosting the three-line scroller.
	/// </summary>
	public class cScrollWnd : System.Windows.Forms.Form
	{
		private cTripleScrolly m_oScrolly;
		private System.ComponentModel.Container components = null;

		public cScrollWnd()
		{
			InitializeComponent();
			m_oScrolly = new cTripleScrolly();
			// Fill docking makes the scroller take the form's client size, which fires the
			// scroller's size handler and lays out its three lines.
			m_oScrolly.Dock = System.Windows.Forms.DockStyle.Fill;
			Controls.Add(m_oScrolly);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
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
				// Each write pushes the earlier texts one line down, so there is nothing single to
				// read back.
				m_oScrolly.ScrollText = value;
			}
		}
		/// ---------------------------------------------------
		/// Sets a Color in the scrollbar
		/// ---------------------------------------------------
		public void setColor(int ID, Color farbe)
		{
			m_oScrolly.setColor(ID, farbe);
		}
	

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(692, 498);
			this.Name = "cScrollWnd";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "ScrollWnd";

		}
		#endregion
	}
}
