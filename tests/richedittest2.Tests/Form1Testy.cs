/*
 * Tests that drive a real Form1 window through xUnit by showing it, finding its controls by name
 * and clicking them like a user. Each test gets a fresh form from the constructor, and Dispose
 * closes it afterwards. Clicks go through PerformClick, and protected Control event methods are
 * called by reflection. Buttons that open a dialog are handled by Dialog, which uses a timer to
 * pick options and press OK inside the open dialog. The assembly attribute keeps tests from
 * running at the same time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

//wszystkie okna dzielą jeden ekran X, więc testy idą po kolei
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace richedit_sharp_test.Testy
{
	/// <summary>
	/// Każdy test otwiera prawdziwe okno Form1 i używa jego kontrolek tak jak użytkownik.
	/// </summary>
	public class Form1Testy : IDisposable
	{
		/// <summary>
		/// xUnit creates a new instance for every test, so each test has its own form and starts
		/// from its initial state.
		/// </summary>
		private Form1 okno = new Form1();
		/// <summary>
		/// The editor under test, looked up once the form is shown, and used by almost every
		/// assertion.
		/// </summary>
		private RichTextBox zawartosc;

		public Form1Testy()
		{
			okno.Show();
			zawartosc = Kontrolka<RichTextBox>("zawartosc");
		}

		public void Dispose()
		{
			okno.Dispose();
		}

		/// <summary>
		/// Searches all nested child controls. The lookup throws if no control has that name or if
		/// the first match is not a T.
		/// </summary>
		private T Kontrolka<T>(string nazwa) where T : Control
		{
			return (T)okno.Controls.Find(nazwa, true)[0];
		}

		private void Klik(string przycisk)
		{
			Kontrolka<Button>(przycisk).PerformClick();
		}

		/// <summary>
		/// Walks the control tree depth-first, yielding each parent before its children, so
		/// controls inside a dialog's nested panels can be found.
		/// </summary>
		private static IEnumerable<Control> Wszystkie(Control c)
		{
			foreach(Control d in c.Controls)
			{
				yield return d;
				foreach(Control w in Wszystkie(d))
					yield return w;
			}
		}

		//wywołuje zdarzenie kontrolki tak, jak Mono po ruchu myszy
		private static void Zdarzenie(Control c, string metoda, EventArgs e)
		{
			// OnClick, OnMouseDown and the like are protected on Control, so reflection is the
			// only way to call them from outside. The name must match a non-public instance method
			// taking one argument.
			typeof(Control).GetMethod(metoda, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { e });
		}

		//klika przycisk z oknem dialogowym, a gdy okno się pokaże, wybor ustawia je i naciskamy OK
		private void Dialog(string przycisk, Action<Form> wybor)
		{
			// The timer starts before the click because a modal dialog blocks PerformClick until
			// it closes. The tick runs in the dialog's own message loop and treats the newest open
			// form as the dialog.
			Timer t = new Timer();
			t.Interval = 200;
			t.Tick += delegate
			{
				// Stopping first makes the handler run once, even if choosing options or pressing
				// OK takes longer than the interval.
				t.Stop();
				Form d = Application.OpenForms[Application.OpenForms.Count - 1];
				wybor(d);
				Wszystkie(d).OfType<Button>().First(b => b.Text == "OK").PerformClick();
			};
			t.Start();
			Klik(przycisk);
			t.Dispose();
		}

		//w oknie kolorów: czerwony, pierwszy w drugim rzędzie podstawowych kolorów
		private static void Czerwony(Form d)
		{
			Control paleta = Wszystkie(d).First(c => c.GetType().Name == "BaseColorControl");
			Zdarzenie(paleta.GetChildAtPoint(new Point(5, 45)), "OnClick", EventArgs.Empty);
		}

		//w oknie czcionek: DejaVu Serif w kolorze czerwonym
		private static void SerifCzerwony(Form d)
		{
			// Choosing the family in whichever list offers it, and the colour by its exact name,
			// avoids relying on fixed positions inside the dialog.
			Wszystkie(d).OfType<ListBox>().First(l => l.Items.Contains("DejaVu Serif")).SelectedItem = "DejaVu Serif";
			ComboBox kolor = Wszystkie(d).OfType<ComboBox>().First(c => c.GetType().Name == "ColorComboBox");
			kolor.SelectedIndex = kolor.FindStringExact("Red");
		}

		private static void Przeciagnij(Panel suwak, int y)
		{
			// The press is at y = 4 and the release at the given y. The tests below expect the
			// upper panel to change height by that y value.
			Zdarzenie(suwak, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 10, 4, 0));
			Zdarzenie(suwak, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 0, 10, y, 0));
		}

		[Fact]
		public void Start_pokazuje_czcionke_rozmiar_i_kolor_edytora()
		{
			Assert.Equal(zawartosc.Font.FontFamily.Name, Kontrolka<TextBox>("tb_Font").Text);
			// The size is cut to whole points by the int cast, so 8.25 points is expected to show
			// as "8".
			Assert.Equal(((int)zawartosc.Font.SizeInPoints).ToString(), Kontrolka<ComboBox>("cb_rozmiar").SelectedItem);
			Assert.Equal(zawartosc.ForeColor, Kontrolka<Button>("bt_Color").BackColor);
		}

		[Theory]
		[InlineData("bt_B", FontStyle.Bold)]
		[InlineData("bt_U", FontStyle.Underline)]
		[InlineData("bt_I", FontStyle.Italic)]
		public void BUI_przelacza_styl_zaznaczenia(string przycisk, FontStyle styl)
		{
			zawartosc.Text = "Alpha beta";
			zawartosc.Select(6, 4);
			Klik(przycisk);
			Assert.Equal(styl, zawartosc.SelectionFont.Style);
			// The first click styled only "beta". With mixed text selected, the next click must
			// apply the style to all of it, and the click after that must clear it.
			zawartosc.Select(0, 10); //zaznaczenie z dwoma czcionkami
			Klik(przycisk);
			Assert.Equal(styl, zawartosc.SelectionFont.Style);
			Klik(przycisk);
			Assert.Equal(FontStyle.Regular, zawartosc.SelectionFont.Style);
		}

		[Fact]
		public void Rozmiar_ustawia_rozmiar_zaznaczenia()
		{
			zawartosc.Text = "Alpha beta";
			zawartosc.Select(6, 4);
			// The combo items are strings, so the size is chosen by its text.
			Kontrolka<ComboBox>("cb_rozmiar").SelectedItem = "14";
			Assert.Equal(14f, zawartosc.SelectionFont.SizeInPoints);
			zawartosc.Select(0, 10); //zaznaczenie z dwoma rozmiarami
			Kontrolka<ComboBox>("cb_rozmiar").SelectedItem = "10";
			Assert.Equal(10f, zawartosc.SelectionFont.SizeInPoints);
		}

		[Fact]
		public void Font_ustawia_czcionke_i_kolor_zaznaczenia()
		{
			zawartosc.Text = "Alpha beta";
			zawartosc.Select(6, 4);
			Dialog("bt_Font", SerifCzerwony);
			Assert.Equal("DejaVu Serif", zawartosc.SelectionFont.Name);
			Assert.Equal(Color.Red.ToArgb(), zawartosc.SelectionColor.ToArgb());
			Assert.Equal("DejaVu Serif", Kontrolka<TextBox>("tb_Font").Text);
		}

		[Fact]
		public void Kolor_ustawia_przycisk_i_zaznaczenie()
		{
			zawartosc.Text = "Alpha beta";
			zawartosc.Select(0, 3);
			Dialog("bt_Color", Czerwony);
			Assert.Equal(Color.Red.ToArgb(), Kontrolka<Button>("bt_Color").BackColor.ToArgb());
			Assert.Equal(Color.Red.ToArgb(), zawartosc.SelectionColor.ToArgb());
		}

		[Fact]
		public void X_czysci_edytor()
		{
			zawartosc.Text = "Alpha beta";
			Klik("bt_wyczysc");
			Assert.Equal("", zawartosc.Text);
		}

		[Fact]
		public void Konwertuj_pokazuje_RTF_i_HTML_z_formatowaniem()
		{
			zawartosc.Text = "Hello world\nSecond line";
			zawartosc.Select(0, 5);
			Klik("bt_B");
			zawartosc.Select(6, 5);
			Klik("bt_I");
			zawartosc.Select(12, 6);
			Klik("bt_U");
			zawartosc.Select(0, 3);
			Dialog("bt_Color", Czerwony);
			Klik("bt_Konwersja");
			Assert.Equal(zawartosc.Rtf, Kontrolka<RichTextBox>("wynik_RTF").Text);
			// The RTF box must echo the editor's Rtf unchanged. The HTML gets one span per run of
			// identical formatting, with the red "Hel" split from the bold "lo", and the newline
			// rendered as a br inside its own span.
			Assert.Equal(@"<html>
<head>
</head>
<body>
<span style=""font-family: 'DejaVu Sans', sans-serif;"">
<span style=""font:  bold  8pt  'DejaVu Sans';  text-decoration: none;  color: rgb(255,0,0) ;"">Hel</span>
<span style=""font:  bold  8pt  'DejaVu Sans';  text-decoration: none;  color: rgb(0,0,0) ;"">lo</span>
<span style=""font:  normal  8pt  'DejaVu Sans';  text-decoration: none;  color: rgb(0,0,0) ;""> </span>
<span style=""font:  italic  8pt  'DejaVu Sans';  text-decoration: none;  color: rgb(0,0,0) ;"">world</span>
<span style=""font:  normal  8pt  'DejaVu Sans';  text-decoration: none;  color: rgb(0,0,0) ;"">
<br />

</span>
<span style=""font:  normal  8pt  'DejaVu Sans';  text-decoration: underline;  color: rgb(0,0,0) ;"">Second</span>
<span style=""font:  normal  8pt  'DejaVu Sans';  text-decoration: none;  color: rgb(0,0,0) ;""> line</span>
</span>
</body>
</html>", Kontrolka<RichTextBox>("wynik_HTML").Text);
		}

		[Fact]
		public void Konwertuj_czyta_druga_czcionke_bez_spacji()
		{
			// Only "beta" gets the second font and colour. Its span must name that font, proving
			// the converter handles a font other than the default.
			zawartosc.Text = "Alpha beta gamma";
			zawartosc.Select(6, 4);
			Dialog("bt_Font", SerifCzerwony);
			Klik("bt_Konwersja");
			Assert.Contains("8pt  'DejaVu Serif';  text-decoration: none;  color: rgb(255,0,0) ;\">beta</span>", Kontrolka<RichTextBox>("wynik_HTML").Text);
		}

		[Fact]
		public void Konwertuj_zamienia_znaki_HTML_i_zachowuje_nawiasy()
		{
			// The characters <, > and & must be escaped for HTML. The braces, which RTF escapes,
			// must come back as plain braces.
			zawartosc.Text = "a<b> & {c}";
			Klik("bt_Konwersja");
			Assert.Contains(">a&lt;b&gt; &amp; {c}</span>", Kontrolka<RichTextBox>("wynik_HTML").Text);
		}

		[Fact]
		public void Konwertuj_pustego_edytora_daje_pusta_strone()
		{
			Klik("bt_Konwersja");
			// With no text, the page has no spans at all, and the lines are joined with bare \n.
			Assert.Equal("<html>\n<head>\n</head>\n<body>\n</body>\n</html>", Kontrolka<RichTextBox>("wynik_HTML").Text);
		}

		[Theory]
		[InlineData("suwak1", "panel1", "panel2", 120)]
		[InlineData("suwak2", "panel2", "panel3", 60)]
		public void Suwak_zmienia_wysokosc_paneli_w_granicach(string nazwa, string gorny, string dolny, int minimum_gornego)
		{
			// The same checks run for both splitters: each one sits between an upper panel g and a
			// lower panel d.
			Panel suwak = Kontrolka<Panel>(nazwa), g = Kontrolka<Panel>(gorny), d = Kontrolka<Panel>(dolny);
			int wysokosc_gornego = g.Height;
			Przeciagnij(suwak, 20);
			Assert.Equal(wysokosc_gornego + 20, g.Height);
			// After every drag the three panels must still touch, with the splitter starting where
			// g ends and d starting where the splitter ends.
			Assert.Equal(new[] { g.Bottom, suwak.Bottom }, new[] { suwak.Top, d.Top });
			Przeciagnij(suwak, 1000); //dolny panel nie mniejszy niż 60
			Assert.Equal(60, d.Height);
			Assert.Equal(new[] { g.Bottom, suwak.Bottom }, new[] { suwak.Top, d.Top });
			Przeciagnij(suwak, -1000); //górny panel nie mniejszy niż jego minimum
			Assert.Equal(minimum_gornego, g.Height);
			Assert.Equal(new[] { g.Bottom, suwak.Bottom }, new[] { suwak.Top, d.Top });
			// A release with no press before it must leave the heights unchanged.
			Zdarzenie(suwak, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 0, 10, 30, 0)); //bez wciśnięcia nic się nie zmienia
			Assert.Equal(minimum_gornego, g.Height);
		}
	}
}
