/*
 * Drives the Scrolly main window and the display window it opens through their controls and menu
 * items, checking what the user sees and what ends up in the MySQL tables daten and playlist. The
 * constructor shows the main window and takes the display window from it by reflection. Each test
 * inserts its own songs into daten under a random tag, searches for them, and then clicks buttons
 * or menu items. Dispose closes both windows and deletes every daten and playlist row that
 * contains the tag. Private fields such as the line position are read and set by reflection to
 * watch the scroll lines move.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;

// One database and one display: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scrolly.Tests
{
	/// <summary>
	/// Each test builds cMainWnd as Main does, with the display window it opens, and drives it
	/// through its own controls and menu entries. Rows are made per test under a word of its own.
	/// </summary>
	public class ScrollyTests : IDisposable
	{
		/// <summary>
		/// Every Sql call opens a new connection with this string to the local cds database.
		/// </summary>
		const string Conn = "Database=cds;Data Source=localhost;User Id=root;Password=YOUR_PASSWORD";
		/// <summary>
		/// The tag is "t" plus 10 hex digits of a new GUID, so this test's rows never match another
		/// run's, and Dispose can find them with LIKE.
		/// </summary>
		readonly string tag = "t" + Guid.NewGuid().ToString("N").Substring(0, 10);
		readonly cMainWnd main = new cMainWnd();
		readonly cScrollWnd display;
		/// <summary>
		/// The scroll position of a line is read and set through this private field, since the
		/// tests need it to watch and force the scrolling.
		/// </summary>
		static readonly FieldInfo Position = typeof(cScrollCtrl).GetField("m_iPosition", BindingFlags.NonPublic | BindingFlags.Instance);

		public ScrollyTests()
		{
			main.Show();
			// The display window is only reachable through the main window's private field, so the
			// tests read it from there.
			display = (cScrollWnd)Field(main, "m_oScrollWnd");
			// Runs pending window messages so both windows are shown and laid out before a test
			// reads them.
			Application.DoEvents();
		}

		public void Dispose()
		{
			display.Dispose();
			main.Dispose();
			// Matches the tag anywhere in either column, so this also removes songs whose tag is
			// only in the title.
			Sql("DELETE FROM daten WHERE interpret LIKE @0 OR titel LIKE @0", "%" + tag + "%");
			// Playlist titles are stored as "interpret - titel", so any entry logged for a tagged
			// song contains the tag.
			Sql("DELETE FROM playlist WHERE titel LIKE @0", "%" + tag + "%");
		}

		static object Field(object o, string name)
		{
			// Reads a private instance field by name; a wrong name makes GetField return null and
			// the call throws.
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		T Find<T>(string name) where T : Control
		{
			// Searches nested child controls too; Single throws if the name is missing or occurs
			// twice.
			return (T)main.Controls.Find(name, true).Single();
		}

		void Menu(string name)
		{
			((MenuItem)Field(main, name)).PerformClick();
		}

		string Status { get { return Find<StatusBar>("statusBar").Text; } }
		ListView List { get { return Find<ListView>("resultView"); } }
		/// <summary>
		/// The lines are the children of the display window's first control, in display order:
		/// index 0 is the "Gleich" line and index 1 is "Jetzt".
		/// </summary>
		cScrollCtrl[] Lines { get { return display.Controls[0].Controls.Cast<cScrollCtrl>().ToArray(); } }
		string[] LineTexts { get { return Lines.Select(l => l.ScrollText).ToArray(); } }

		static object Sql(string sql, params object[] values)
		{
			using (MySqlConnection c = new MySqlConnection(Conn))
			{
				c.Open();
				MySqlCommand cmd = new MySqlCommand(sql, c);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@" + i, values[i]);
				// Values are bound as @0, @1, … in argument order; ExecuteScalar returns the first
				// column of the first row, and the asserts compare COUNT(*) with a long and column
				// values with an int.
				return cmd.ExecuteScalar();
			}
		}

		static void Song(string interpret, string titel, int played = 0, int wished = 0)
		{
			Sql("INSERT INTO daten (interpret, titel, album, played, wished) VALUES (@0, @1, 'Album', @2, @3)", interpret, titel, played, wished);
		}

		void Search(string text)
		{
			Find<TextBox>("oTbText").Text = text;
			Find<Button>("btSuchen").PerformClick();
		}

		ListViewItem Row(string titel)
		{
			// Column 2 of a result row is the title (columns are number, interpret, titel, album),
			// and Single needs exactly one row with that title.
			return List.Items.Cast<ListViewItem>().Single(r => r.SubItems[2].Text == titel);
		}

		void Select(string titel)
		{
			Row(titel).Selected = true;
			// Lets the selection-change handling run, so the selected-song label is up to date
			// before the next step.
			Application.DoEvents();
		}

		[Fact]
		public void Start_OpensBothWindowsAndJetztScrollsRiffgewitterWithDate()
		{
			Assert.Equal("Scrolly 1.4.2", main.Text);
			Assert.True(display.Visible);
			Assert.Equal(new[] { "", "Riffgewitter " + DateTime.Now.ToString("d.M.yyyy"), "" }, LineTexts);
			Assert.Equal("Jetzt: ", Lines[1].Prefix);
			Assert.Equal("Willkommen beim Riffgewitter", Status);
		}

		[Fact]
		public void Search_EnterFindsRowsWithEveryWordInInterpretOrTitel()
		{
			string first = tag + "a", second = tag + "b";
			Song(first + " Band", "Lied " + second);
			Song("Band", first + " " + second);
			Song(first + " Band", "Nur eins");
			Song("Band " + second, "Anders");
			TextBox box = Find<TextBox>("oTbText");
			box.Text = first + " " + second;
			KeyPressEventArgs enter = new KeyPressEventArgs('\r');
			// OnKeyPress is protected, so it is called by reflection to simulate pressing Enter in
			// the search box.
			typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { enter });

			Assert.True(enter.Handled);
			// Only songs where each search word appears in the interpret or the title are
			// expected: song 1 splits the words across the two fields, song 2 has both in the
			// title, and songs 3 and 4 each have only one word. Sorting by length (17 before 25
			// characters) makes the check independent of row order.
			Assert.Equal(new[] { "Lied " + second, first + " " + second }, List.Items.Cast<ListViewItem>().Select(r => r.SubItems[2].Text).OrderBy(t => t.Length));
			Assert.Equal(new[] { "1", "2" }, List.Items.Cast<ListViewItem>().Select(r => r.Text));
			Assert.Equal("2 Einträge gefunden", Status);
		}

		[Fact]
		public void Search_ColoursWishedBluePlayedRedBothRedAndAlternatesBackgrounds()
		{
			Song(tag, "Normal");
			Song(tag, "Wished", 0, 1);
			Song(tag, "Played", 1, 0);
			Song(tag, "Both", 1, 1);
			Search(tag);

			Assert.Equal(Color.Blue, Row("Wished").ForeColor);
			Assert.Equal(Color.Red, Row("Played").ForeColor);
			Assert.Equal(Color.Red, Row("Both").ForeColor);
			Assert.NotEqual(Color.Blue, Row("Normal").ForeColor);
			Assert.NotEqual(Color.Red, Row("Normal").ForeColor);
			for (int i = 0; i < List.Items.Count; i++)
				Assert.Equal(i % 2 == 0 ? Color.FromArgb(230, 230, 230) : Color.White, List.Items[i].BackColor);
		}

		[Fact]
		public void Search_EmptyBoxKeepsTheList()
		{
			Song(tag, "Eins");
			Search(tag);
			// An empty search must leave the previous result and status as they are.
			Search("");

			Assert.Equal("Eins", List.Items.Cast<ListViewItem>().Single().SubItems[2].Text);
			Assert.Equal("1 Einträge gefunden", Status);
		}

		[Fact]
		public void SelectRow_ShowsInterpretDashTitel()
		{
			Song(tag, "Lied");
			Search(tag);
			Select("Lied");

			Assert.Equal(tag + " - Lied", Find<Label>("labelSelected").Text);
		}

		[Fact]
		public void Anzeigen_PushesTheLabelIntoGleichAndLogsAndMarksThePlayedSong()
		{
			Song(tag, "Erstes");
			Song(tag, "Zweites");
			Search(tag);
			Select("Erstes");
			Find<Button>("oBtnCommit").PerformClick();
			string today = "Riffgewitter " + DateTime.Now.ToString("d.M.yyyy");
			// Each commit shifts the lines down by one and puts the label into "Gleich". After the
			// first commit the date moves from "Jetzt" to the last line.
			Assert.Equal(new[] { tag + " - Erstes", "", today }, LineTexts);
			Select("Zweites");
			Find<Button>("oBtnCommit").PerformClick();

			// The second commit moves "Erstes" into "Jetzt", and the date line drops off the end.
			// Only the song that reaches "Jetzt" is checked as logged and marked played.
			Assert.Equal(new[] { tag + " - Zweites", tag + " - Erstes", "" }, LineTexts);
			Assert.Equal("", Find<Label>("labelSelected").Text);
			Assert.Equal(Color.Red, Row("Erstes").ForeColor);
			Assert.Equal(1L, Sql("SELECT COUNT(*) FROM playlist WHERE titel = @0 AND timeplayed > NOW() - INTERVAL 1 MINUTE", tag + " - Erstes"));
			Assert.Equal(1, Sql("SELECT played FROM daten WHERE interpret = @0 AND titel = 'Erstes'", tag));
		}

		[Fact]
		public void Wunsch_MarksTheSongWishedWithTheTime()
		{
			Song(tag, "Lied");
			Search(tag);
			Select("Lied");
			Find<Button>("btWish").PerformClick();

			Assert.Equal(Color.Blue, Row("Lied").ForeColor);
			Assert.Equal(1L, Sql("SELECT COUNT(*) FROM daten WHERE interpret = @0 AND wished = 1 AND timewished > NOW() - INTERVAL 1 MINUTE", tag));
			Assert.Equal("Der Musik-Wunsch wurde eingetragen.", Status);
		}

		[Fact]
		public void ManualEntry_AddsRowToTheListOnly()
		{
			Song(tag, "Lied");
			Search(tag);
			Find<TextBox>("tbInterpret").Text = tag;
			Find<TextBox>("tbTitel").Text = "Von Hand";
			Find<Button>("btAddTitle").PerformClick();

			ListViewItem row = Row("Von Hand");
			// A hand-made row takes the next number after the existing row and shows "-" for the
			// album.
			Assert.Equal(new[] { "2", tag, "Von Hand", "-" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
			Assert.Equal(0L, Sql("SELECT COUNT(*) FROM daten WHERE titel = 'Von Hand' AND interpret = @0", tag));
		}

		[Fact]
		public void Anzeige_VollbildAndNormalSwitchTheDisplayWindow()
		{
			Menu("menuVollbild");
			Pump();
			Assert.Equal(FormBorderStyle.None, display.FormBorderStyle);
			Assert.Equal(Screen.PrimaryScreen.Bounds, display.Bounds);
			Assert.True(((MenuItem)Field(main, "menuVollbild")).Checked);
			Assert.False(((MenuItem)Field(main, "menuNormalBild")).Checked);

			Menu("menuNormalBild");
			Pump();
			Assert.Equal(FormBorderStyle.Fixed3D, display.FormBorderStyle);
			Assert.Equal(FormWindowState.Normal, display.WindowState);
			// Normal mode is expected to restore a fixed 394×307 window with a 3D border.
			Assert.Equal(new Size(394, 307), display.Size);
			Assert.False(((MenuItem)Field(main, "menuVollbild")).Checked);
			Assert.True(((MenuItem)Field(main, "menuNormalBild")).Checked);
		}

		[Fact]
		public void SetColor_ColoursTheLineItNames()
		{
			Color[] before = Lines.Select(l => l.TextColor).ToArray();
			display.setColor(1, Color.Orange);
			Assert.Equal(new[] { before[0], Color.Orange, before[2] }, Lines.Select(l => l.TextColor));
			display.setColor(0, Color.Pink);
			display.setColor(2, Color.Cyan);
			Assert.Equal(new[] { Color.Pink, Color.Orange, Color.Cyan }, Lines.Select(l => l.TextColor));
		}

		[Fact]
		public void DatumFestlegen_ShowsTodaysDateBoxAndDatumSetzenHidesIt()
		{
			Assert.False(Find<TextBox>("tbDatum").Visible);
			Menu("menuDatum");
			Assert.True(Find<TextBox>("tbDatum").Visible);
			Assert.True(Find<Button>("btDatum").Visible);
			Assert.Equal(DateTime.Now.ToString("d.M.yyyy"), Find<TextBox>("tbDatum").Text);

			Find<Button>("btDatum").PerformClick();
			Assert.False(Find<TextBox>("tbDatum").Visible);
			Assert.False(Find<Button>("btDatum").Visible);
		}

		[Fact]
		public void InitialisierungFreigeben_SwitchesTheInitialisierungMenu()
		{
			MenuItem init = (MenuItem)Field(main, "menuInitialisierung");
			// The menu starts out disabled, and each click on the release item toggles it.
			Assert.False(init.Enabled);
			Menu("menuInitialisierungFreigeben");
			Assert.True(init.Enabled);
			Menu("menuInitialisierungFreigeben");
			Assert.False(init.Enabled);
		}

		[Fact]
		public void GespielteLiederZuruecksetzen_ClearsEveryPlayedMark()
		{
			Song(tag, "Gespielt", 1, 1);
			// The reset item is used only after the initialisation menu has been released.
			Menu("menuInitialisierungFreigeben");
			Menu("menuGespielteZuruecksetzen");

			// The reset affects the whole table, not just this test's rows, which is one reason
			// the tests share no database run.
			Assert.Equal(0L, Sql("SELECT COUNT(*) FROM daten WHERE played = 1"));
			Assert.Equal(1, Sql("SELECT wished FROM daten WHERE interpret = @0", tag));
			Assert.Equal("Alle gespielten Lieder wurden demarkiert.", Status);
		}

		[Fact]
		public void WuenscheZuruecksetzen_ClearsEveryWishAndItsTime()
		{
			// The song is marked played and is then wished through the button, so the reset can be
			// checked to leave the played flag alone.
			Song(tag, "Gewuenscht", 1, 0);
			Search(tag);
			Select("Gewuenscht");
			Find<Button>("btWish").PerformClick();
			Menu("menuInitialisierungFreigeben");
			Menu("menuWuenscheZuruecksetzen");

			Assert.Equal(0L, Sql("SELECT COUNT(*) FROM daten WHERE wished = 1"));
			// Clearing a wish also resets its time, which is read back as text through the CAST.
			Assert.Equal("0000-00-00 00:00:00", Sql("SELECT CAST(timewished AS CHAR) FROM daten WHERE interpret = @0", tag));
			Assert.Equal(1, Sql("SELECT played FROM daten WHERE interpret = @0", tag));
			Assert.Equal("Alle Musik-Wünsche wurden demarkiert.", Status);
		}

		[Fact]
		public void Beenden_ClosesTheProgram()
		{
			Menu("menuBeenden");
			// Closing from the menu disposes the main window; the Dispose call that follows runs
			// on windows that are already disposed.
			Assert.True(main.IsDisposed);
		}

		[Fact]
		public void ScrollLine_MovesLeftByStepAndWrapsToTheRightEdgeOnceFullyLeft()
		{
			cScrollCtrl jetzt = Lines[1];
			Tick(jetzt);
			// The line's font size is expected to be its height divided by 1.5.
			Assert.Equal(jetzt.Height / 1.5f, ((Font)Field(jetzt, "m_oFont")).Size);
			// The empty "Gleich" line shows no prefix: nothing to measure.
			Assert.Equal(0, Field(Lines[0], "m_iTextWidth"));
			int textWidth = (int)Field(jetzt, "m_iTextWidth");
			Assert.True(textWidth > 0);

			Position.SetValue(jetzt, -textWidth + 8);
			Tick(jetzt);
			Assert.Equal(-textWidth, Position.GetValue(jetzt));
			Tick(jetzt);
			Assert.Equal(jetzt.Width, Position.GetValue(jetzt));

			// A line painted at its default size, never resized, still has a font to draw with.
			cScrollCtrl alone = new cScrollCtrl();
			alone.ScrollText = "Riffgewitter";
			// Drawing to a bitmap forces a paint without showing the control, which is when the
			// text width is measured.
			alone.DrawToBitmap(new Bitmap(alone.Width, alone.Height), alone.ClientRectangle);
			Assert.True((int)Field(alone, "m_iTextWidth") > 0);
			alone.Dispose();
		}

		static void Pump()
		{
			// Waits about half a second, pumping messages, so the border and size changes of the
			// display window take effect.
			for (int i = 0; i < 50; i++) { Thread.Sleep(10); Application.DoEvents(); }
		}

		/// Lets the line's own 40 ms timer move it once.
		static void Tick(cScrollCtrl line)
		{
			object start = Position.GetValue(line);
			// Waits at most 100 × 5 ms for the position to change, and returns quietly if it does
			// not; the asserts that follow then fail.
			for (int i = 0; i < 100 && Position.GetValue(line).Equals(start); i++)
			{
				Thread.Sleep(5);
				Application.DoEvents();
			}
		}
	}
}
