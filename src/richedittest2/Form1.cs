/*
 * Provides a small rich-text editor whose convert button turns the editor's RTF into a hand-built
 * HTML page, showing the raw RTF and the HTML in two read-only boxes. The formatting buttons, size
 * list and dialogs change only the editor's current selection, so the HTML reflects whatever RTF
 * the RichTextBox writes for those changes. Conversion reads the RTF string in order: the font
 * table into a list of quoted names, then the colour table into a list of CSS rgb() values, then
 * each paragraph. In a paragraph, control words update bold, italic, underline, font, size and
 * colour state, and the text run after each group of control words opens a span built from that
 * state. Two thin panels act as splitters: a mouse press sets a flag, and the release moves the
 * boundary by the pointer's vertical offset while keeping minimum panel heights.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace richedit_sharp_test
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button bt_B;
		private System.Windows.Forms.Button bt_U;
		private System.Windows.Forms.Button bt_I;
		private System.Windows.Forms.Button bt_Font;
		private System.Windows.Forms.Button bt_Color;
		private System.Windows.Forms.Button bt_Konwersja;
		private System.Windows.Forms.RichTextBox zawartosc;
		private System.Windows.Forms.TextBox tb_Font;
		private System.Windows.Forms.ComboBox cb_rozmiar;
		private System.Windows.Forms.Button bt_wyczysc;
		private System.Windows.Forms.RichTextBox wynik_RTF;
		private System.Windows.Forms.RichTextBox wynik_HTML;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel suwak1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel suwak2;
		private System.Windows.Forms.Panel panel3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set by a press on the first splitter and cleared on release, so a release only resizes
		/// when the press started on that splitter.
		/// </summary>
		private bool suwak1_klik = false;
		private bool suwak2_klik = false;

		public Form1()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//ustawiamy kolor przycisku "połyskujący" na rzeczywisty kolor PIERWSZEGO znaku
			bt_Color.BackColor = zawartosc.ForeColor;
			//ustawiamy informacje o pierwszym fontcie
			tb_Font.Text = zawartosc.Font.FontFamily.Name;
			// Casts the point size down to a whole number so it can match one of the size strings
			// in the list, for example 8.25 becomes "8".
			cb_rozmiar.SelectedItem = ((int)zawartosc.Font.SizeInPoints).ToString();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is null unless designer components were added, so it is checked before
			// disposing.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.zawartosc = new System.Windows.Forms.RichTextBox();
			this.bt_B = new System.Windows.Forms.Button();
			this.bt_U = new System.Windows.Forms.Button();
			this.bt_I = new System.Windows.Forms.Button();
			this.bt_Font = new System.Windows.Forms.Button();
			this.bt_Color = new System.Windows.Forms.Button();
			this.tb_Font = new System.Windows.Forms.TextBox();
			this.bt_Konwersja = new System.Windows.Forms.Button();
			this.wynik_RTF = new System.Windows.Forms.RichTextBox();
			this.cb_rozmiar = new System.Windows.Forms.ComboBox();
			this.bt_wyczysc = new System.Windows.Forms.Button();
			this.wynik_HTML = new System.Windows.Forms.RichTextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.suwak1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.suwak2 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// zawartosc
			// 
			this.zawartosc.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.zawartosc.Location = new System.Drawing.Point(8, 8);
			this.zawartosc.Name = "zawartosc";
			this.zawartosc.Size = new System.Drawing.Size(592, 80);
			this.zawartosc.TabIndex = 0;
			this.zawartosc.Text = "";
			// 
			// bt_B
			// 
			this.bt_B.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bt_B.BackColor = System.Drawing.Color.LightSkyBlue;
			this.bt_B.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.bt_B.Location = new System.Drawing.Point(8, 96);
			this.bt_B.Name = "bt_B";
			this.bt_B.Size = new System.Drawing.Size(24, 23);
			this.bt_B.TabIndex = 1;
			this.bt_B.Text = "B";
			this.bt_B.Click += new System.EventHandler(this.bt_B_Click);
			// 
			// bt_U
			// 
			this.bt_U.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bt_U.BackColor = System.Drawing.Color.LightSkyBlue;
			this.bt_U.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.bt_U.Location = new System.Drawing.Point(40, 96);
			this.bt_U.Name = "bt_U";
			this.bt_U.Size = new System.Drawing.Size(24, 23);
			this.bt_U.TabIndex = 2;
			this.bt_U.Text = "U";
			this.bt_U.Click += new System.EventHandler(this.bt_U_Click);
			// 
			// bt_I
			// 
			this.bt_I.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bt_I.BackColor = System.Drawing.Color.LightSkyBlue;
			this.bt_I.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.bt_I.Location = new System.Drawing.Point(72, 96);
			this.bt_I.Name = "bt_I";
			this.bt_I.Size = new System.Drawing.Size(24, 23);
			this.bt_I.TabIndex = 3;
			this.bt_I.Text = "I";
			this.bt_I.Click += new System.EventHandler(this.bt_I_Click);
			// 
			// bt_Font
			// 
			this.bt_Font.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bt_Font.BackColor = System.Drawing.Color.LightSkyBlue;
			this.bt_Font.Location = new System.Drawing.Point(8, 128);
			this.bt_Font.Name = "bt_Font";
			this.bt_Font.Size = new System.Drawing.Size(64, 23);
			this.bt_Font.TabIndex = 4;
			this.bt_Font.Text = "Font";
			this.bt_Font.Click += new System.EventHandler(this.bt_Font_Click);
			// 
			// bt_Color
			// 
			this.bt_Color.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.bt_Color.BackColor = System.Drawing.Color.LightSkyBlue;
			this.bt_Color.Location = new System.Drawing.Point(104, 96);
			this.bt_Color.Name = "bt_Color";
			this.bt_Color.Size = new System.Drawing.Size(24, 23);
			this.bt_Color.TabIndex = 5;
			this.bt_Color.Click += new System.EventHandler(this.bt_Color_Click);
			// 
			// tb_Font
			// 
			this.tb_Font.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.tb_Font.BackColor = System.Drawing.Color.Gainsboro;
			this.tb_Font.Location = new System.Drawing.Point(88, 128);
			this.tb_Font.Name = "tb_Font";
			this.tb_Font.ReadOnly = true;
			this.tb_Font.Size = new System.Drawing.Size(504, 20);
			this.tb_Font.TabIndex = 6;
			this.tb_Font.Text = "";
			// 
			// bt_Konwersja
			// 
			this.bt_Konwersja.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bt_Konwersja.BackColor = System.Drawing.Color.LightSkyBlue;
			this.bt_Konwersja.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.bt_Konwersja.Location = new System.Drawing.Point(512, 96);
			this.bt_Konwersja.Name = "bt_Konwersja";
			this.bt_Konwersja.TabIndex = 7;
			this.bt_Konwersja.Text = "Konwertuj";
			this.bt_Konwersja.Click += new System.EventHandler(this.bt_Konwersja_Click);
			// 
			// wynik_RTF
			// 
			this.wynik_RTF.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.wynik_RTF.Location = new System.Drawing.Point(8, 8);
			this.wynik_RTF.Name = "wynik_RTF";
			this.wynik_RTF.ReadOnly = true;
			this.wynik_RTF.Size = new System.Drawing.Size(592, 88);
			this.wynik_RTF.TabIndex = 8;
			this.wynik_RTF.Text = "";
			// 
			// cb_rozmiar
			// 
			this.cb_rozmiar.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.cb_rozmiar.Items.AddRange(new object[] {
															"6",
															"8",
															"9",
															"10",
															"12",
															"14",
															"16",
															"18",
															"20",
															"24"});
			this.cb_rozmiar.Location = new System.Drawing.Point(136, 96);
			this.cb_rozmiar.Name = "cb_rozmiar";
			this.cb_rozmiar.Size = new System.Drawing.Size(40, 21);
			this.cb_rozmiar.TabIndex = 10;
			this.cb_rozmiar.SelectedIndexChanged += new System.EventHandler(this.cb_rozmiar_SelectedIndexChanged);
			// 
			// bt_wyczysc
			// 
			this.bt_wyczysc.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bt_wyczysc.BackColor = System.Drawing.Color.LightSkyBlue;
			this.bt_wyczysc.Location = new System.Drawing.Point(480, 96);
			this.bt_wyczysc.Name = "bt_wyczysc";
			this.bt_wyczysc.Size = new System.Drawing.Size(24, 23);
			this.bt_wyczysc.TabIndex = 11;
			this.bt_wyczysc.Text = "X";
			this.bt_wyczysc.Click += new System.EventHandler(this.bt_wyczysc_Click);
			// 
			// wynik_HTML
			// 
			this.wynik_HTML.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.wynik_HTML.Location = new System.Drawing.Point(8, 8);
			this.wynik_HTML.Name = "wynik_HTML";
			this.wynik_HTML.ReadOnly = true;
			this.wynik_HTML.Size = new System.Drawing.Size(592, 144);
			this.wynik_HTML.TabIndex = 12;
			this.wynik_HTML.Text = "";
			// 
			// panel1
			// 
			this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel1.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
			this.panel1.Controls.Add(this.bt_B);
			this.panel1.Controls.Add(this.bt_Font);
			this.panel1.Controls.Add(this.cb_rozmiar);
			this.panel1.Controls.Add(this.bt_wyczysc);
			this.panel1.Controls.Add(this.zawartosc);
			this.panel1.Controls.Add(this.bt_Konwersja);
			this.panel1.Controls.Add(this.tb_Font);
			this.panel1.Controls.Add(this.bt_Color);
			this.panel1.Controls.Add(this.bt_I);
			this.panel1.Controls.Add(this.bt_U);
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(608, 160);
			this.panel1.TabIndex = 13;
			// 
			// suwak1
			// 
			this.suwak1.BackColor = System.Drawing.SystemColors.Highlight;
			this.suwak1.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.suwak1.Location = new System.Drawing.Point(0, 160);
			this.suwak1.Name = "suwak1";
			this.suwak1.Size = new System.Drawing.Size(704, 8);
			this.suwak1.TabIndex = 14;
			this.suwak1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.suwak1_MouseUp);
			this.suwak1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.suwak1_MouseDown);
			// 
			// panel2
			// 
			this.panel2.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel2.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel2.Controls.Add(this.wynik_RTF);
			this.panel2.Location = new System.Drawing.Point(0, 168);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(624, 104);
			this.panel2.TabIndex = 15;
			// 
			// suwak2
			// 
			this.suwak2.BackColor = System.Drawing.SystemColors.Info;
			this.suwak2.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.suwak2.Location = new System.Drawing.Point(0, 272);
			this.suwak2.Name = "suwak2";
			this.suwak2.Size = new System.Drawing.Size(704, 8);
			this.suwak2.TabIndex = 16;
			this.suwak2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.suwak2_MouseUp);
			this.suwak2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.suwak2_MouseDown);
			// 
			// panel3
			// 
			this.panel3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.panel3.BackColor = System.Drawing.SystemColors.Desktop;
			this.panel3.Controls.Add(this.wynik_HTML);
			this.panel3.Location = new System.Drawing.Point(0, 280);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(608, 160);
			this.panel3.TabIndex = 17;
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(608, 435);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.suwak2);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.suwak1);
			this.Controls.Add(this.panel1);
			this.MinimumSize = new System.Drawing.Size(320, 408);
			this.Name = "Form1";
			this.Text = "Konwerter by EvdaVik";
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Single-threaded apartment is required for the colour and font dialogs opened below.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		//startuje konwersje
		private void bt_Konwersja_Click(object sender, System.EventArgs e)
		{
			// The raw RTF is shown first, so it is visible even when the HTML step exits early.
			wynik_RTF.Text = zawartosc.Rtf;
			if(zawartosc.Text == "")
			{
				// Empty editor text yields a fixed empty page, so none of the RTF parsing below
				// runs.
				wynik_HTML.Text = "<html>\n<head>\n</head>\n<body>\n</body>\n</html>";
				return;
			}
			int i;
			int ind;
			int stop_par; //index ostatniego {\par}
			// The last closing brace ends the document; the paragraph loop stops there, and at the
			// final \par it breaks out once 7 or fewer characters remain before it.
			stop_par = this.zawartosc.Rtf.LastIndexOf('}');
			string x; string wynik;
			x=this.zawartosc.Rtf;
			wynik = "";
			//flagi wystapienia span'ow
			bool span_open = false, span_aktywny = false;
			ArrayList czcionki = new ArrayList();
			ArrayList kolory = new ArrayList();
			// Colour index 0 defaults to black, matching a colour table whose first entry is
			// empty.
			kolory.Add("rgb(0,0,0) "); //color na index 0
			
		
			//wczytujemy domyślną czcionkę
			int start, koniec, koniec_wew;
			// The default font name is taken from just after the first space up to the next ";}".
			// For example, "{\f0\fnil Arial;}" gives "'Arial'".
			start = x.IndexOf(' ')+1;
			koniec = x.IndexOf(";}",start);
			czcionki.Add("'"+x.Substring(start, koniec-start)+"'");
			wynik = "<html>\n<head>\n</head>\n<body>\n" +
				"<span style=\"font-family: " + czcionki[0] + ", sans-serif;\">\n";
			
			//wczytujemy pozostałe czcionki
			koniec_wew = x.IndexOf(";}}",start);
			// ";}}" closes the font table; if it is the same ";}" already found, the table holds
			// one font and the loop is skipped.
			if(koniec_wew != koniec)
			{
				do
				{
					start = x.IndexOf("{\\f",koniec);
					// A "{\f" past the table's end belongs to the body, not the font table.
					if(start == -1 || start > koniec_wew)
						break;
					start = x.IndexOf(" ",start) + 1; //nazwa czcionki zaczyna się za spacją
					koniec = x.IndexOf(";}",start);
					czcionki.Add("'"+x.Substring(start, koniec-start)+"'");
				}while(koniec != koniec_wew);
			}
			
			//wczytujemy kolory
			start = x.IndexOf("{\\colortbl",koniec);
			if(start != -1)
			{
				// Skips "{\colortbl" (10 characters) plus the character after it, which is ';'
				// when the table starts with an empty default entry.
				start += 11;
				if(x[start] != ';') //Mono nie pisze pustego pierwszego koloru, jego \cf0 to pierwszy kolor z tabeli
					kolory.Clear();
				koniec = x.IndexOf(";}",start);
				string temp;
				// Each pass reads one "\redR\greenG\blueB;" entry. For example,
				// "\red255\green0\blue0;" adds "rgb(255,0,0) ", and i moves just past the entry's
				// end.
				for(i = start; i < koniec; i = koniec_wew + 1)
				{
					start = x.IndexOf("\\red",i) +4;
					koniec_wew = x.IndexOf("\\green", start);
					temp = "rgb(" + x.Substring(start, koniec_wew - start) + ",";
				
					start = koniec_wew+6;
					koniec_wew = x.IndexOf("\\blue",start);
					temp += x.Substring(start, koniec_wew - start) + ",";

					start = koniec_wew+5;
					// An entry ends at the next ";\red", or at ";}" for the last entry.
					koniec_wew = x.IndexOf(";\\red",start);
					if(koniec_wew == -1)
						koniec_wew = x.IndexOf(";}",start);

					temp += x.Substring(start, koniec_wew - start) + ") ";
					kolory.Add(temp);
				}
			}

			// Body parsing starts right after "\pard", and koniec marks the end of the first
			// paragraph.
			start = x.IndexOf("\\pard") + 5; 
			koniec = x.IndexOf("\\par",start);
			string tytul;
			//ustawienia początkowe czcionki
			
			bool ul=false,bold = false,italic = false;
			int fontsize=0;
			int font=0;
			int color=0; 

			for(i = start; i < stop_par; i++)
			{
				// An escaped backslash or brace is text; any other backslash starts a group of
				// control words.
				if(x[i] == '\\' && x[i+1] != '\\' && x[i+1] != '{' && x[i+1] != '}') //\\, \{ i \} to znaki tekstu
				{
					start = i;
					// Looks for the space ending the control-word group within the current
					// paragraph, falling back to a doubled backslash and then to the paragraph's
					// \par.
					koniec = x.IndexOf(' ',start,koniec-i); //najpierw sprawdzamy czy nie mamy do czynienia z\pard
					if(koniec == -1)
						koniec = x.IndexOf("\\\\",start) -1;
					if(koniec < 0)
						koniec = x.IndexOf("\\par",start);
					int temp, temp2;
					temp = temp2 = 0;
					// temp marks where a control word's name starts, and temp2 marks its first
					// digit. Each backslash, or the group's end, closes the previous word. When no
					// digit was seen, temp2 equals i, so "\b" turns bold on and "\b0" turns it
					// off.
					for(i = start; i <= koniec; i++)
					{
						if(x[i] == '\\' || i == koniec)
						{
							if(temp == 0)//jeżeli właśnie załapaliśmy się na atrybut {\x, 
							{
								temp = i + 1;
								i++; 
							}
							else //jeżeli to już stwierdzony wcześniej atrybut
							{
								if(temp2 == 0)
									temp2 = i;
								string atrybut = x.Substring(temp, temp2-temp);
								if(atrybut == "ul")
									ul = (temp2 == i); //{\ul0 (Mono) to wyłączenie podkreślenia
								else if(atrybut == "ulnone")
									ul = false;
								else if(atrybut == "b")
								{
									if(temp2 == i) //załapaliśmy się na {\b	(załączenie pogrubienia
										bold = true;
									else //załapaliśmy się na {\b0	(wyłączenie pogrubienia
										bold = false;
								}
								else if(atrybut == "i")
								{
									if(temp2 == i) //załapaliśmy się na {\i	(załączenie kursywy
										italic = true;
									else //załapaliśmy się na {\i0	(wyłączenie kursywy
										italic = false;
								}
								else if(atrybut == "f")
								{
									// The digits from temp2 to i are the numeric parameter, for
									// example "\f1" selects czcionki[1] and "\cf2" selects
									// kolory[2].
									font = Convert.ToInt32(x.Substring(temp2,i-temp2));
								}
								else if(atrybut == "fs")
								{
									fontsize = Convert.ToInt32(x.Substring(temp2,i-temp2));
								}
								else if(atrybut == "cf")
								{
									color = Convert.ToInt32(x.Substring(temp2,i-temp2));
								}						
								temp2 = 0;
								temp = i + 1;
								i++; 
							} 
						}
						//jeżeli to liczba
						else if(x[i] >= '0' && x[i] <= '9' && temp2 == 0)
						{
							temp2 = i;
						}
 					}
					//jeżeli span jest włączony, wyłączamy go =)
					if(span_open && span_aktywny) //Mono pisze atrybuty w kilku grupach, zamykamy tylko otwarty span
					{
						wynik += "</span>\n";
						span_aktywny = false;
					}
					i = koniec; //ustawiamy iterator i na poczatek tekstu
					koniec = x.IndexOf("\\par",start); //znajduje koniec tekstu
					span_open = true; //oraz ustawiamy flage span odpowiednio
					// Unless the group ran right up to \par, the loop's i++ steps over the ending
					// space onto the text.
					if(i != koniec)
						continue;
				}
				ind = i; //ustawiamy poczatek i, indeks tekstu
				// Collects text up to the next unescaped control word or the paragraph end,
				// stepping over escaped pairs so they stay in the text.
				for(; i <= koniec; i++)
					if(x[i] == '\\')
						if(x[i+1] != '\\' && x[i+1] != '{' && x[i+1] != '}')
							break;
						else i++; //jeżeli spotkamy	\\, \{ lub \}	
				
				if(span_open) //blok dla elementów span
				{
					if(span_aktywny) 
						tytul = "</span>\n<span style=\"font: ";		
					else
						tytul = "<span style=\"font: ";
					//do tytulu dodajemy wszystkie style
					if(italic) tytul += " italic ";
					if(bold) tytul += " bold ";
					if(!italic && !bold) tytul += " normal ";
					// RTF font size is in half-points, so fs24 becomes "12pt"; the invariant
					// culture keeps a dot as the decimal mark, as in "10.5pt".
					tytul += " " + (fontsize / 2.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + "pt  " + czcionki[font] + "; "; //\fs to pół punktu
					if(ul) tytul += " text-decoration: underline; ";
					else tytul += " text-decoration: none; ";
					tytul += " color: " + kolory[color] + ";\">";


					wynik += tytul;
					span_open = false;
					span_aktywny = true;
				}
				// RTF escapes are undone first, then & is replaced before < and >, so the entities
				// produced are not escaped a second time.
				wynik += x.Substring(ind,i-ind).Replace("\\\\","\\").Replace("\\{","{").Replace("\\}","}").Replace("&","&amp;").Replace("<","&lt;").Replace(">","&gt;"); //wrzucamy sam tekst, znaki HTML zamienione
				//na koniec sprawdzamy dlaczego wyszło z pętli
				//jeżeli wyszło z pętli znaczyć to może że \par = koniec, lub \\ = w środku tekstu
				if(i != koniec)//jeżeli to \\ to wyłączamy tekstu, i zmniejszamy i 
				{
					wynik +="</span>\n";
					span_aktywny = false;
					// Stepping back one lets the loop's i++ land on the control word's backslash,
					// so the next pass handles it.
					--i;
				}
				else
				{
					if(stop_par - koniec > 7)
					{
						wynik += "<br />\n\n"; //dodajemy przejście do nowej linii
						// "\par" is 4 characters; with the loop's i++, i lands just after "\par"
						// and the line break that follows it.
						i = koniec + 3 + Environment.NewLine.Length; //za \par i znak(i) nowej linii
						koniec = x.IndexOf("\\par",i+1);
					}else break;
				}
			}
			
			// Closes the last run's span, then the outer font-family span opened with the page
			// head.
			if(span_aktywny)
				wynik += "</span>";
			wynik += "\n</span>\n</body>\n</html>";
			wynik_HTML.Text = wynik;
		}

		private void bt_wyczysc_Click(object sender, System.EventArgs e)
		{
			zawartosc.Clear();
			zawartosc.Focus();
		}

		private void bt_Color_Click(object sender, System.EventArgs e)
		{
			ColorDialog dialog = new ColorDialog();
			dialog.AllowFullOpen = false;
			dialog.ShowHelp = true;
			dialog.Color = bt_Color.BackColor;
			if(dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				this.bt_Color.BackColor = dialog.Color;
			// The selection colour is set even after a cancelled dialog, reapplying the button's
			// current colour.
			zawartosc.SelectionColor = bt_Color.BackColor;
			zawartosc.Focus();
		}

		private void bt_B_Click(object sender, System.EventArgs e)
		{
			// SelectionFont is null when the selection mixes fonts; the editor font is applied
			// first so the style toggle has a base.
			if(zawartosc.SelectionFont == null) //zaznaczenie z kilkoma czcionkami, bierzemy czcionkę edytora
				zawartosc.SelectionFont = zawartosc.Font;
			// XOR flips only the bold bit, so a second click removes bold and other styles stay as
			// they are.
			zawartosc.SelectionFont = new 
				Font(zawartosc.SelectionFont.FontFamily,
				zawartosc.SelectionFont.Size, 
				zawartosc.SelectionFont.Style ^ System.Drawing.FontStyle.Bold,
				zawartosc.SelectionFont.Unit, 
				zawartosc.SelectionFont.GdiCharSet, 
				zawartosc.SelectionFont.GdiVerticalFont );
			zawartosc.Focus();
		} 

		private void bt_U_Click(object sender, System.EventArgs e)
		{
			if(zawartosc.SelectionFont == null) //zaznaczenie z kilkoma czcionkami, bierzemy czcionkę edytora
				zawartosc.SelectionFont = zawartosc.Font;
			zawartosc.SelectionFont = new 
				Font(zawartosc.SelectionFont.FontFamily,
				zawartosc.SelectionFont.Size, 
				zawartosc.SelectionFont.Style ^ FontStyle.Underline,
				zawartosc.SelectionFont.Unit, 
				zawartosc.SelectionFont.GdiCharSet, 
				zawartosc.SelectionFont.GdiVerticalFont 
				);
			zawartosc.Focus();
		}

		private void bt_I_Click(object sender, System.EventArgs e)
		{
			if(zawartosc.SelectionFont == null) //zaznaczenie z kilkoma czcionkami, bierzemy czcionkę edytora
				zawartosc.SelectionFont = zawartosc.Font;
			zawartosc.SelectionFont = new 
				Font(zawartosc.SelectionFont.FontFamily,
				zawartosc.SelectionFont.Size, 
				zawartosc.SelectionFont.Style ^ FontStyle.Italic,
				zawartosc.SelectionFont.Unit, 
				zawartosc.SelectionFont.GdiCharSet, 
				zawartosc.SelectionFont.GdiVerticalFont 
				);
			zawartosc.Focus();
		}

		private void cb_rozmiar_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(zawartosc.SelectionFont == null) //zaznaczenie z kilkoma czcionkami, bierzemy czcionkę edytora
				zawartosc.SelectionFont = zawartosc.Font;
			// The chosen item is a size string such as "12"; family, style and unit come from the
			// selection's font.
			zawartosc.SelectionFont = new 
				Font(zawartosc.SelectionFont.FontFamily,
				Convert.ToInt32(cb_rozmiar.SelectedItem), 
				zawartosc.SelectionFont.Style,
				zawartosc.SelectionFont.Unit, 
				zawartosc.SelectionFont.GdiCharSet, 
				zawartosc.SelectionFont.GdiVerticalFont 
				);
			zawartosc.Focus();
		}

		private void bt_Font_Click(object sender, System.EventArgs e)
		{
			FontDialog dialog = new FontDialog();
			dialog.ShowColor = true;
			dialog.Font = zawartosc.SelectionFont;
			dialog.Color = zawartosc.SelectionColor;
			// Any result other than Cancel applies both font and colour to the selection.
			if(dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
			{
				zawartosc.SelectionFont = dialog.Font;
				zawartosc.SelectionColor = dialog.Color;
			}
			// The font name box follows the dialog's font even when it was cancelled.
			this.tb_Font.Text = dialog.Font.FontFamily.Name;
			zawartosc.Focus();
		}

		private void suwak1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			suwak1_klik = true;
		}

		private void suwak1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(suwak1_klik) //jeżeli sliderem 1 klinkięto
			{
				// e.Y is relative to the splitter, so a positive value means the pointer was
				// released below it.
				int plus_minus = e.Y;
				if(plus_minus > 0)
				{
					// The panel below keeps at least 60 pixels. For example, with height 104 and
					// e.Y 70, the move is cut to 44, leaving 60.
					if(panel2.Height - plus_minus < 60)
						plus_minus = panel2.Height - 60;
					panel2.Height -= plus_minus;
					panel2.Top += plus_minus;      
					suwak1.Top += plus_minus;
					panel1.Height += plus_minus; 
				}
				else if(plus_minus < 0)
				{
					// The editor panel keeps at least 120 pixels; plus_minus becomes the positive
					// distance to move up, for example height 160 and e.Y -60 give 40.
					if(panel1.Height + plus_minus < 120)
						plus_minus =  panel1.Height - 120;
					else plus_minus *= -1;
					suwak1.Top -= plus_minus;
					panel1.Height -= plus_minus;
					panel2.Top -= plus_minus;
					panel2.Height += plus_minus;
				}
				suwak1_klik = false;
			}
		}

		private void suwak2_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			suwak2_klik = true;
		}

		private void suwak2_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(suwak2_klik) //jeżeli sliderem 2 klinkięto
			{
				int plus_minus = e.Y;
				if(plus_minus > 0)
				{
					// Same rule as the first splitter: the HTML panel keeps at least 60 pixels
					// when this splitter moves down.
					if(panel3.Height - plus_minus < 60)
						plus_minus = panel3.Height - 60;
					panel3.Height -= plus_minus;
					panel3.Top += plus_minus;      
					suwak2.Top += plus_minus;
					panel2.Height += plus_minus; 
				}
				else if(plus_minus < 0)
				{
					// Moving up, the RTF panel keeps at least 60 pixels, and plus_minus becomes
					// the positive distance.
					if(panel2.Height + plus_minus < 60)
						plus_minus =  panel2.Height - 60;
					else plus_minus *= -1;
					suwak2.Top -= plus_minus;
					panel2.Height -= plus_minus;
					panel3.Top -= plus_minus;
					panel3.Height += plus_minus;
				}
				suwak2_klik = false;
			}
		}
		
	}
}
