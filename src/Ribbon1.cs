/*
 * A Word ribbon whose buttons call native OrfoCalls.dll functions declared in the designer half of
 * the class. Most handlers wrap the call in try/catch and show a localized internal-error box. On
 * load, buttons are shown or hidden from a native bit mask, and their screen tips are localized by
 * the native UI language. Hyphenation and its removal walk the text word by word: HyphDoc selects
 * a word, HyphWord sends it to the native hyphenator, and TypeHyphenation edits Word to match the
 * result. Find and Replace give the native dialog three callbacks that move, read and replace
 * Word's selection, sharing the static SelStart, SelEnd and SelWas fields.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;

namespace TryAddin
{
    public partial class Ribbon1
    {
        public Ribbon1()
        {
            // Builds the tab, group and buttons and wires their Click handlers and the Load
            // handler to the methods below.
            InitializeComponent();
        }

        /// <summary>
        /// Chooses the error text by the native UI language ID: 1049 gives Russian, 1031 gives
        /// German, and any other value, zero included, keeps the English default.
        /// </summary>
        private string GetInternalErrorMessage()
        {
            uint nLidUI = GetLidUIFromInf();
            string strMes = "Internal Error!";

            switch (nLidUI)
            {
                case 1049:
                    strMes = "Внутренняя ошибка!";
                    break;
                case 1031:
                    strMes = "Internes Fehler!";
                    break;
            }
            return strMes;
        }

        private void Ribbon1_Load(object sender, RibbonUIEventArgs e)
        {
            // Visibility is set before the tips. Both methods swallow their own exceptions, so a
            // failing native call leaves the designer defaults in place.
            CheckSetVisible();
            SetHintLanguage();
        }
        
        private void btnHeritage_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                // ParadigmGetText may widen Word's selection to the word around the caret, so the
                // selection the user sees changes before the native window opens.
                string szTextSel = ParadigmGetText();
                // The appended NUL terminates the text for the native side, and the length passed
                // is in bytes: a three-letter word becomes four chars and is passed as 8.
                szTextSel += "\0";
                char[] szTemplate = szTextSel.ToCharArray();
                RunHeritage(szTemplate, szTemplate.Length * 2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }

        private void btnWordForms_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                string szTextSel = ParadigmGetText();
                szTextSel += "\0";
                char[] szTemplate = szTextSel.ToCharArray();
                // The selection's language, narrowed to the supported list, and the UI language go
                // to the dialog along with the text.
                ushort nLidWord = GetWordSelectionLid();
                ushort nLidUI = (ushort)GetLidUIFromInf();
                RunParadigmDialog(szTemplate, szTemplate.Length * 2, nLidWord, nLidUI);
            }
            catch (Exception ex) 
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }


        /// <summary>
        /// Starts from 1049 and keeps it whenever reading or converting Selection.LanguageID
        /// throws; for example, a value too large for a ushort makes Convert.ToUInt16 throw
        /// OverflowException.
        /// </summary>
        private ushort GetWordSelectionLid()
        {
            ushort Lid = 1049;
            try
            {
                Lid = Convert.ToUInt16(Globals.ThisAddIn.Application.Selection.LanguageID);
                ValidateLid(ref Lid);
            }
            catch (Exception ex) { }

            return Lid;
        }

        private void OrfoSetup_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                RunOrfoSetup();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }
        
        private void btnAbout_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                ShowAboutDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }

        /// <summary>
        /// Keeps the ID only when it is one of the nine listed language IDs; any other, such as
        /// 2057, becomes 1049. The array is rebuilt on every call.
        /// </summary>
        private void ValidateLid(ref ushort nLidWord)
        {
            ushort[] arrLid = {1031, 1033, 1034, 1036, 1040, 1046, 1049, 1058, 2070};
            if (Array.IndexOf(arrLid, nLidWord) == -1) nLidWord = 1049;
            
        }

        /// <summary>
        /// Returns the selected text cut to its first 64 chars. With a bare caret, it first widens
        /// the selection by one word unit on each side and takes that text trimmed, and Word's
        /// selection stays widened afterwards. An exception returns whatever was read so far, or ""
        /// if reading the selection itself failed.
        /// </summary>
        private string ParadigmGetText()
        {
            string szTextSel = "";
            try
            {
                Word.Selection sel = Globals.ThisAddIn.Application.Selection;
                szTextSel = sel.Text;

                if (sel.Range.Start != sel.Range.End)
                {
                    if (szTextSel.Length > 64) szTextSel = szTextSel.Substring(0, 64);
                    return szTextSel;
                }

                // MoveStart by -1 word pulls the start back one word unit and MoveEnd by +1 pushes
                // the end forward one, which around a caret inside a word spans that word.
                Object unit = Word.WdUnits.wdWord;
                Object count = -1;
                sel.MoveStart(ref unit, ref count);
                count = +1;
                sel.MoveEnd(ref unit, ref count);
                // If the widened range is still empty, the text read at the start is returned
                // unchanged.
                if (sel.Range.Start != sel.Range.End)
                {
                    // Trim drops the trailing space that a word unit usually carries.
                    szTextSel = sel.Text.Trim();
                    if (szTextSel.Length > 64) szTextSel = szTextSel.Substring(0, 64);
                }
            }
            catch (Exception ex)
            {
            }
            return szTextSel;
        }

        /// <summary>
        /// Only UI IDs 1049 and 1031 replace the English screen tips set in the designer; every
        /// other ID leaves them as they are.
        /// </summary>
        private void SetHintLanguage()
        {
            try
            {
                uint nLidUI = GetLidUIFromInf();
                if (nLidUI == 1049)
                {
                    btnOrfoSetup.ScreenTip = "Настройка ОРФО";
                    btnWordForms.ScreenTip = "Формы слова";
                    btnHeritage.ScreenTip = "Русская коллекция";
                    btnAnnotation.ScreenTip = "Автореферат";
                    btnHyphenation.ScreenTip = "Расстановка переносов";
                    btnUnHyphenation.ScreenTip = "Удаление переносов";
                    btnFind.ScreenTip = "Поиск";
                    btnReplace.ScreenTip = "Поиск/Замена";
                    btnManual.ScreenTip = "Руководство пользователя";
                    btnTutorial.ScreenTip = "Грамматический справочник";
                    btnHelp.ScreenTip = "Справка по ОРФО";
                    btnAbout.ScreenTip = "О программе";

                }
                if (nLidUI == 1031)
                {
                    btnOrfoSetup.ScreenTip = "Einstellungen";
                    btnWordForms.ScreenTip = "Wortformen";
                    btnHeritage.ScreenTip = "Russische Lexika";
                    btnAnnotation.ScreenTip = "Referat erstellen";
                    btnHyphenation.ScreenTip = "Silbentrennung";
                    btnUnHyphenation.ScreenTip = "Silbentrennung entfernen";
                    btnFind.ScreenTip = "Suchen";
                    btnReplace.ScreenTip = "Suchen / Ersetzen";
                    btnManual.ScreenTip = "Handbuch";
                    btnTutorial.ScreenTip = "Ratgeber Grammatik";
                    btnHelp.ScreenTip = "ORFO für MS Word";
                    btnAbout.ScreenTip = "Über ORFO";

                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Each button's visibility comes from one bit of the native mask. The hyphenation bit
        /// drives both hyphenation buttons and the find/replace bit drives both search buttons.
        /// btnAbout has no bit and keeps its designer visibility. Example: mask 0x1100000 shows
        /// only OrfoSetup and Help among the masked buttons.
        /// </summary>
        private void CheckSetVisible()
        {
            try
            {
                const uint OrfoSetupVisible        = 0x1000000;
	            const uint HeritageVisible         = 0x2000000;
	            const uint WordFormsVisible        = 0x8000000;
	            const uint AutoSummarizeVisible    = 0x800000;
	            const uint HyphenationVisible      = 0x40000000;
	            const uint FindReplaceVisible      = 0x200000;
	            const uint ManualVisible           = 0x4000000;
	            const uint TutorialVisible         = 0x10000000;
	            const uint HelpVisible             = 0x100000;
                // If this native call throws, none of the assignments below run and every button
                // stays visible as designed.
                uint mskVisible = GetAttachedMask();
                btnOrfoSetup.Visible         = (mskVisible & OrfoSetupVisible) != 0;
                btnWordForms.Visible         = (mskVisible & WordFormsVisible) != 0;
                btnHeritage.Visible          = (mskVisible & HeritageVisible) != 0;
                btnAnnotation.Visible        = (mskVisible & AutoSummarizeVisible) != 0;
                btnHyphenation.Visible       = (mskVisible & HyphenationVisible) != 0;
                btnUnHyphenation.Visible     = (mskVisible & HyphenationVisible) != 0;
                btnFind.Visible              = (mskVisible & FindReplaceVisible) != 0;
                btnReplace.Visible           = (mskVisible & FindReplaceVisible) != 0;
                btnManual.Visible            = (mskVisible & ManualVisible) != 0;
                btnTutorial.Visible          = (mskVisible & TutorialVisible) != 0;
                btnHelp.Visible = (mskVisible & HelpVisible) != 0;

            }
            catch (Exception ex)
            {
            }

        }
        /// <summary>
        /// Same pattern as About: one argument-free native call, with failures reported through the
        /// localized error box.
        /// </summary>
        private void btnManual_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                UserManual();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }

        private void btnTutorial_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                OrfoGram();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }

        private void btnHelp_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                ShowCompleteHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }

        /// <summary>
        /// Hyphenation runs only in 1049 or 1058; any other selection language is sent as 1049.
        /// PrepareHyphenator with 1 returns 0 to cancel. Otherwise it packs the language to use in
        /// the low 16 bits and the symbol for HyphDoc in the high 16 bits: 0x001F0419 gives
        /// language 1049 and symbol 31.
        /// </summary>
        private void btnHyphenation_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.Selection != null)
                {
                    ushort wLangID = Convert.ToUInt16(Globals.ThisAddIn.Application.Selection.LanguageID);
                    if ((wLangID != 1049) && (wLangID != 1058)) wLangID = 1049;
                    uint nResult = PrepareHyphenator(wLangID, 1);
                    if (nResult > 0)
                    {
                        wLangID = (ushort)(nResult & 0xFFFF);
                        HyphDoc(true, (int)nResult >> 16, wLangID);
                        // After the walk, the same language is passed with 0, pairing the earlier
                        // call made with 1.
                        nResult = PrepareHyphenator(wLangID, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }

        /// <summary>
        /// UnHyphenatePrepare is always asked for 1049 and returns the symbol to remove, with 0
        /// meaning nothing to do. Language 0 is passed to HyphDoc; IsValid with opt 1, the only
        /// mode HyphDoc uses, ignores the language.
        /// </summary>
        private void btnUnHyphenation_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.Selection != null)
                {
                    uint nSymbol = UnHyphenatePrepare(1049);
                    if (nSymbol > 0) HyphDoc(false, (int)nSymbol, 0);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }

        /// <summary>
        /// The Annotation instance behind the function pointers from CreateDelegates is kept in the
        /// oAnnotation field, so it stays referenced after this handler returns. The count passed
        /// is fixed at 62.
        /// </summary>
        private void btnAnnotation_Click(object sender, RibbonControlEventArgs e)
        {
            try
            {
                if (Globals.ThisAddIn.Application.Selection != null)
                {
                    oAnnotation = new Annotation();
                    IntPtr[] arrDelegates = oAnnotation.CreateDelegates();
                    Annotation(arrDelegates, 62);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(GetInternalErrorMessage(), "Orfo 2010");
            }
        }


		/// <summary>
		/// Builds its character sets anew on every call and tests the one-char string ltr against
		/// them. opt 0 accepts letters of the language's script (Cyrillic for 1049 and 1058, Latin
		/// otherwise), digits and punct. opt 1 accepts any letter, digit or char 31 and ignores
		/// lang. opt 2 accepts script letters and punct but no digits. Any other opt returns false.
		/// </summary>
		public static bool IsValid(string ltr, int lang, int opt)
		{
			string strAlphaCyrillic;
            string strAlphaCyrillicExtra = "";
            string strAlphaLatinAccent = "";
            string strAlphaRusLowAccent = "";
			string punct;
			string digits;
            bool IsValidChar = false;

 			strAlphaCyrillic="";
			strAlphaLatinAccent="";

			// Offsets 0 and 32 add the upper-case block and then the lower-case block: 1040–1071
			// and 1072–1103 for Cyrillic, 192–223 and 224–255 for Latin.
			for (int offset = 0; offset <= 32; offset += 32)
			{
				for (int i = (1040 + offset); i <= (1071 + offset); i++)
					strAlphaCyrillic += Convert.ToChar(i);
				for (int i = (192+offset); i <= (223+offset); i++)
					strAlphaLatinAccent += Convert.ToChar(i);
			}
			// Offsets 0 and 80 add 1026–1039 and 1106–1119. Ё, ё and 1168–1257 follow, and all
			// extras are appended to the Cyrillic set.
			for (int offset = 0; offset <= 80; offset += 80)
			{
				for (int i = (1026+offset); i <= (1039+offset); i++)
					strAlphaCyrillicExtra += Convert.ToChar(i);
			}						

			strAlphaCyrillic += Convert.ToChar(1025);
			strAlphaCyrillic += Convert.ToChar(1105);
			for (int i = 1168; i <= 1257; i++)
			{
				strAlphaCyrillicExtra += Convert.ToChar(i);
			}
			strAlphaLatinAccent += Convert.ToChar(338);	
			strAlphaLatinAccent += Convert.ToChar(339);	
			strAlphaCyrillic += strAlphaCyrillicExtra;


			string strAlphaLatin = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
			strAlphaLatin += strAlphaLatinAccent;			
			digits = "1234567890";
			// punct is the apostrophe, hyphen and period plus the chars with codes 146, 145, 96
			// and 31.
			punct = "'-." + Convert.ToChar(146)+ Convert.ToChar(145) + Convert.ToChar(96) + Convert.ToChar(31);

			switch(opt)
            {
            	case 0: //IsChar
            		if (lang == 1049 || lang == 1058)
						IsValidChar = (strAlphaCyrillic.IndexOf(ltr)>=0 || digits.IndexOf(ltr)>=0 || (punct.IndexOf(ltr)>=0));
					else
						IsValidChar = (strAlphaLatin.IndexOf(ltr)>=0 || digits.IndexOf(ltr)>=0 || (punct.IndexOf(ltr)>=0));				
            		break;
            	// Word splitting uses this mode, which leaves punctuation out, so "по-русски"
            	// splits at the hyphen into "по" and "русски".
            	case 1: //IsDelim
            		IsValidChar = strAlphaLatin.IndexOf(ltr)>=0 || strAlphaCyrillic.IndexOf(ltr)>=0 || digits.IndexOf(ltr)>=0 || ltr[0]==Convert.ToChar(31);
            		break;
            	case 2: //IsValidNumber
            		if (lang == 1049 || lang == 1058)
						IsValidChar = strAlphaCyrillic.IndexOf(ltr)>=0 || (punct.IndexOf(ltr)>=0);
					else
						IsValidChar = strAlphaLatin.IndexOf(ltr)>=0 || (punct.IndexOf(ltr)>=0);				
            		break;
            }
			return IsValidChar;
		}



        //Hyphenation
		private uint TypeHyphenation(bool bForward, int nSymbol, String BufferOut)
		{
			// Expects HyphDoc to have selected exactly one word. The selection collapses to the
			// word's start, while selpos keeps the old end and shifts by one for each symbol
			// inserted or removed. At the end the caret is put at selpos, just after the edited
			// word, and the count of removed symbols is returned (0 when hyphenating).
			int selpos = Globals.ThisAddIn.Application.Selection.End;
			Globals.ThisAddIn.Application.Selection.End = Globals.ThisAddIn.Application.Selection.Start;
			uint nBack = 0;

			string InsHyphExpr = "";
			InsHyphExpr += Convert.ToChar(nSymbol);

			// BufferOut is the word with symbols at the break points. Each symbol is typed at the
			// caret, and every other char steps the caret over the matching document char. For a
			// five-letter word and a seven-char buffer holding two symbols, two are typed and
			// selpos grows by 2.
			if (bForward)
			{	
				if (BufferOut.Length>0)
				{
					char[] hyphChars = BufferOut.ToCharArray();
					for(int i = 0; i < BufferOut.Length; i++)
					{
						if (hyphChars[i] == nSymbol)//Нужно вставить мягкий перенос
						{
							Globals.ThisAddIn.Application.Selection.TypeText(InsHyphExpr);
							selpos++;
						}
						else
						{
							Object unit = Word.WdUnits.wdCharacter;
							Object count = 1;
							Object mv = Word.WdMovementType.wdMove;
							Globals.ThisAddIn.Application.Selection.MoveRight(ref unit, ref count, ref mv);
						}
					}
				}
			}
			else
			{
				// Идет удаление мягких переносов
				if (BufferOut.Length>0)
				{
					char[] hyphChars = BufferOut.ToCharArray();
					for(int i = 0; i < BufferOut.Length; i++)
					{
						if (hyphChars[i] == nSymbol)//Нужно удалить мягкий перенос
						{
							// Each symbol in the buffer deletes the document char at the caret by
							// widening the selection to one char and deleting it. The caret does
							// not advance, so the next buffer char lines up with the next document
							// char.
							Globals.ThisAddIn.Application.Selection.End++;
							Object unit = Word.WdUnits.wdCharacter;
							Object count = 1;
							Globals.ThisAddIn.Application.Selection.Delete(ref unit, ref count);
							selpos--;
							nBack++;
						}
						else
						{
							Object unit = Word.WdUnits.wdCharacter;
							Object count = 1;
							Object mvt = Word.WdMovementType.wdMove;
							Globals.ThisAddIn.Application.Selection.MoveRight(ref unit, ref count, ref mvt);
						}
					}
				}
			}
			Globals.ThisAddIn.Application.Selection.Start = selpos;
			Globals.ThisAddIn.Application.Selection.End = selpos;
			return nBack;
		}

        /// <summary>
        /// Copies the word into a char array four times its length, so the native call can write a
        /// longer result into the same buffer; the length passed is the input in bytes. For "слово"
        /// the array holds 20 chars and 10 is passed. Native stop codes become the text
        /// "StopThisProcessRightNow", which HyphDoc checks for.
        /// </summary>
        private string HyphWord(string BufIn, bool bForward, int nSymbol)
		{
			char[] arrayBufIn = BufIn.ToCharArray(); 
			
			uint nResult = 0;
			string strBufOut = "";
			int nRetStrLen = 0;

		    Array.Resize(ref arrayBufIn,  4*BufIn.Length);
			if (bForward)
			{	

				nResult = HyphenateWord(arrayBufIn, BufIn.Length*2, ref nRetStrLen); // for Unicode
				// A return of 27 means stop; otherwise nRetStrLen says how many chars of the array
				// form the result.
				if (nResult == 27)
					strBufOut = "StopThisProcessRightNow";
				else
					strBufOut = new String(arrayBufIn, 0, nRetStrLen);
			}
			else
			{
				nRetStrLen=(int)UnHyphenateWord(arrayBufIn, BufIn.Length*2, nSymbol);
				// UnHyphenateWord returns the result length directly, with 32767 meaning stop.
				if (nRetStrLen == 32767)
					strBufOut = "StopThisProcessRightNow";
				else
					strBufOut = new String(arrayBufIn, 0, nRetStrLen);
			}
			return strBufOut;

		}

		/// <summary>
		/// Walks the selection, or from the caret to the end of the document when nothing is
		/// selected, word by word: each run of characters that IsValid accepts with opt 1 is
		/// selected, handed to HyphWord and written back by TypeHyphenation. nShift follows the
		/// characters inserted or removed so far, so the positions of the next words stay right.
		/// </summary>
		private void HyphDoc(bool bForward, int nSymbol, ushort wLangID)
		{
			Word.Selection sel = Globals.ThisAddIn.Application.Selection;
			bool bSelection = sel.Start != sel.End;
			int nStart = sel.Start;
			// With only a caret, the range runs from it to the end of the document's content.
			int nEnd = bSelection ? sel.End : Globals.ThisAddIn.Application.ActiveDocument.Content.End;
			Object start = nStart;
			Object end = nEnd;
			// strText is read once before any edit, so i and j index this snapshot, and nStart +
			// nShift maps them to current document positions.
			string strText = Globals.ThisAddIn.Application.ActiveDocument.Range(ref start, ref end).Text;
			int nShift = 0;
			// A selection gives DIALOG_END_OF_SELECTION, a caret at position 0 gives
			// DIALOG_END_OF_ALL, and any other caret gives DIALOG_END_OF_DOCUMENT.
			int nDialog = bSelection ? DIALOG_END_OF_SELECTION : ((nStart == 0) ? DIALOG_END_OF_ALL : DIALOG_END_OF_DOCUMENT);

			for (int i = 0; i < strText.Length; i++)
			{
				if (!IsValid(strText.Substring(i, 1), wLangID, 1)) continue;
				int j = i;
				while (j < strText.Length && IsValid(strText.Substring(j, 1), wLangID, 1)) j++;
				// With nStart 100, two symbols already inserted and a word at snapshot indices 5
				// to 10, the word is selected as 107–112.
				int nWordEnd = nStart + nShift + j;
				sel.SetRange(nStart + nShift + i, nWordEnd);
				string BufferOut = HyphWord(strText.Substring(i, j - i), bForward, nSymbol);
				if (BufferOut == "StopThisProcessRightNow")
				{
					nDialog = DIALOG_USER_BREAK;
					break;
				}
				TypeHyphenation(bForward, nSymbol, BufferOut);
				// TypeHyphenation leaves the caret at the word's new end, so its distance from
				// nWordEnd is the number of symbols inserted (positive) or removed (negative) in
				// this word.
				nShift += sel.End - nWordEnd;
				// Setting i to j lets the loop's i++ skip the delimiter at j, which IsValid has
				// already rejected.
				i = j;
			}
			// The removal dialogs follow the hyphenation ones in the same order.
			if (!bForward) nDialog += DIALOG_END_OF_DOCUMENT_UNHY - DIALOG_END_OF_DOCUMENT;
			// For removal ended by the user, 4 + (5 − 1) gives 8, DIALOG_USER_BREAK_UNHY.
			ShowEndOfSomethingDialog(nDialog);
		}

        /// <summary>
        /// Held in fields so the delegates behind the native function pointers stay reachable and
        /// are not garbage collected while the native dialog may call them. Each Find or Replace
        /// click replaces them.
        /// </summary>
        private ORFO_CallBackFindDelegate ocbd;
        private ORFO_ProcessSelectionDelegate opsd;
        private ORFO_ServiceCallBackDelegate oscd;


        /// <summary>
        /// The native dialog calls back through three pointers: one searches, one saves or restores
        /// the selection, and one answers service commands.
        /// </summary>
        private void btnFind_Click(object sender, RibbonControlEventArgs e)
        {
            if (Globals.ThisAddIn.Application.Selection != null)
            {
                ocbd = new ORFO_CallBackFindDelegate(ORFO_CallBackFind);
                opsd = new ORFO_ProcessSelectionDelegate(ORFO_ProcessSelection);
                oscd = new ORFO_ServiceCallBackDelegate(ORFO_ServiceCallBack);

                IntPtr pCallBackFind = Marshal.GetFunctionPointerForDelegate(ocbd);
                IntPtr pSelFind = Marshal.GetFunctionPointerForDelegate(opsd);
                IntPtr pSeviceFind = Marshal.GetFunctionPointerForDelegate(oscd);
                OrfoFind(pCallBackFind, pSelFind, pSeviceFind);
            }
        }

        /// <summary>
        /// Same three callbacks as Find; only the native entry point differs.
        /// </summary>
        private void btnReplace_Click(object sender, RibbonControlEventArgs e)
        {
            if (Globals.ThisAddIn.Application.Selection != null)
            {
                ocbd = new ORFO_CallBackFindDelegate(ORFO_CallBackFind);
                opsd = new ORFO_ProcessSelectionDelegate(ORFO_ProcessSelection);
                oscd = new ORFO_ServiceCallBackDelegate(ORFO_ServiceCallBack);

                IntPtr pCallBackFind = Marshal.GetFunctionPointerForDelegate(ocbd);
                IntPtr pSelFind = Marshal.GetFunctionPointerForDelegate(opsd);
                IntPtr pSeviceFind = Marshal.GetFunctionPointerForDelegate(oscd);
                OrfoFindReplace(pCallBackFind, pSelFind, pSeviceFind);
            }
        }

        /// <summary>
        /// Called by native search with the template as nLength UTF-16 chars at lpBuf. It steps one
        /// char past the current selection in the search direction and runs Word's Find from there
        /// without wrapping. On success it widens the hit to a whole word, trims trailing non-word
        /// chars, and copies the word with a NUL into lpFound, returning its range. When a
        /// selection was saved, a hit beyond it or a miss yields SELECTION_FINISHED and the caret
        /// returns to where the search began.
        /// </summary>
        public static void ORFO_CallBackFind(IntPtr lpBuf, int nLength, IntPtr lpFound, ref  int nRetCode, uint bForward, ref int nStartWord, ref  int nEndWord)
        {
            

            string sIn;
            int i;
            // Matches
            object matches = false; 
            // Search direction
            object fforward = (bForward > 0);
            // No case sensitive
            object fcase = false; 
            // Convert buffer to string
            sIn = Marshal.PtrToStringUni(lpBuf, nLength); 

            string strBufOut;
            int nEndDelim,nStartDelim;

            object FindString = sIn; 
            if (bForward > 0)
            {
                // Forward search starts one char after the current selection's end, so the word
                // just found is not matched again; backward search ends one char before its start.
                Globals.ThisAddIn.Application.Selection.Start =Globals.ThisAddIn.Application.Selection.End + 1;
                Globals.ThisAddIn.Application.Selection.End = Globals.ThisAddIn.Application.Selection.Start;
            }
            else
            {
                Globals.ThisAddIn.Application.Selection.End = Globals.ThisAddIn.Application.Selection.Start - 1;
                Globals.ThisAddIn.Application.Selection.Start = Globals.ThisAddIn.Application.Selection.End;            
            }

            // This collapsed position is restored when the search runs out of the saved selection.
            int nStartSel = Globals.ThisAddIn.Application.Selection.Start;
            int	nEndSel = Globals.ThisAddIn.Application.Selection.End;

            object wrap = Word.WdFindWrap.wdFindStop;
            object replace = Word.WdReplace.wdReplaceNone;
            nRetCode = WORD_NOTFOUND;

            // A template containing '[', '<' or '*' is searched as a wildcard pattern.
            matches=IsSearchWildCard(sIn);
            object replaceWith = "";

            // Arguments follow Find.Execute's order. matches serves as both MatchWholeWord and
            // MatchWildcards, and fcase passes false for MatchCase, MatchSoundsLike,
            // MatchAllWordForms, Format and the last four flags. wdFindStop halts at the document
            // edge instead of wrapping.
            Globals.ThisAddIn.Application.Selection.Find.Execute(ref FindString, ref fcase, ref matches,
            ref matches, ref fcase, ref fcase, ref fforward, ref wrap, ref fcase, ref replaceWith, ref replace, ref fcase,
            ref fcase, ref fcase, ref fcase);

            if (Globals.ThisAddIn.Application.Selection.Find.Found)
            {
	            object Unit, Count,mvt;

	            if(bForward == 0)// backward
	            {

		            Unit = Word.WdUnits.wdCharacter;
		            Count = 1;
		            mvt = Word.WdMovementType.wdMove;
		            // In a backward search, the range runs from the hit's start and grows by one
		            // for each word char after the first one. For a hit "дом, сад", 'о' and 'м'
		            // pass and ',' stops the loop, giving start plus 2; the Expand below then
		            // grows this to the whole word.
		            nStartDelim = Globals.ThisAddIn.Application.Selection.Start;
		            nEndDelim = nStartDelim;

    		        strBufOut = Globals.ThisAddIn.Application.Selection.Text;//Back refers to start
                    Globals.ThisAddIn.Application.Selection.MoveLeft(ref Unit, ref Count, ref mvt);//Move one char to the left
    		        for(i = 1; i < strBufOut.Length; i++)
    			        /* Highlight the words under cursor */
	    		        if(!IsValid(strBufOut.Substring(i,1),0,1)|| strBufOut.Substring(i, 1) == " ")// Not IsSpace
	    		        {
		                        break;
    		            }
                        else
                        {
                            nEndDelim++;
                        }

		            Object start = nStartDelim;
		            Object end = nEndDelim;
		            Globals.ThisAddIn.Application.ActiveDocument.Range(ref start,ref end).Select();
		            strBufOut =Globals.ThisAddIn.Application.Selection.Text;
		            sIn = strBufOut;	
	            }
	            // Expand to wdWord grows the selection to the surrounding word. Turning ExtendMode
	            // off keeps later moves from extending the selection.
	            Unit = Word.WdUnits.wdWord;
	            Globals.ThisAddIn.Application.Selection.Expand(ref Unit);
	            Globals.ThisAddIn.Application.Selection.ExtendMode = false;//cancel extend mode
	            /* Handling selection */
	            if (SelStart!=SelEnd) // Selection Present
	            {
		            // With a saved selection, a word ending past SelEnd (forward) or starting
		            // before SelStart (backward) lies outside it, so the search reports
		            // SELECTION_FINISHED and puts the caret back.
		            if((bForward>0 && SelEnd < Globals.ThisAddIn.Application.Selection.End)||(bForward == 0 && SelStart > Globals.ThisAddIn.Application.Selection.Start))
		            {
			            nRetCode = SELECTION_FINISHED;//For RTF functions
                    	Globals.ThisAddIn.Application.Selection.Start = nStartSel;
    					Globals.ThisAddIn.Application.Selection.End = nEndSel;
    	          		return;
		            }

	            }
                /* End of handling selection */

            }
            
            else			//Find Failed
	            if (SelStart!=SelEnd)
	            {
		            // A miss within a saved selection also ends with SELECTION_FINISHED. With no
		            // saved selection the code falls through to the check below, where an empty
		            // selection leaves WORD_NOTFOUND.
		            nRetCode = SELECTION_FINISHED;//For RTF functions
                    Globals.ThisAddIn.Application.Selection.Start = nStartSel;
	    				Globals.ThisAddIn.Application.Selection.End = nEndSel;
	          		return;					
	            }

	            /* Check what found */
	        if (Globals.ThisAddIn.Application.Selection.End != Globals.ThisAddIn.Application.Selection.Start)
	        {

                // Strips chars from the end of the selection until the last one is a word char, so
                // "дом " is reported as "дом".
                strBufOut = Globals.ThisAddIn.Application.Selection.Text;
	            for(int j = strBufOut.Length;--j>=0;)
	            {
		            if(IsValid(strBufOut.Substring(j, 1),0,1) && strBufOut.Substring(j, 1) != " ") // NotIsSpace
		            {
			            break;
		            }
		            Globals.ThisAddIn.Application.Selection.End = Globals.ThisAddIn.Application.Selection.End - 1;
		            strBufOut =Globals.ThisAddIn.Application.Selection.Text;
	            }
                string strFound = strBufOut + "\0";
		        /* Copy to del area */
		        Marshal.Copy(strFound.ToCharArray(), 0, lpFound, strFound.Length);
		        nRetCode = WORD_FOUND;
		        // The trimmed word's document positions go back through the ref parameters.
		        nStartWord = Globals.ThisAddIn.Application.Selection.Start;
		        nEndWord = Globals.ThisAddIn.Application.Selection.End;
             }
            
        }

        /// <summary>
        /// With bPreserve nonzero, it saves the selection into the shared statics, returns it
        /// through the refs, and collapses it to the edge the search starts from: the start for
        /// forward, the end for backward. For example, 10–25 gives a caret at 10 or at 25. With
        /// bPreserve 0 it restores the saved range; if nothing was saved yet, the statics are still
        /// 0 and the caret goes to position 0.
        /// </summary>
        private void ORFO_ProcessSelection(uint bPreserve, uint bDirection, ref int nSelStart, ref int nSelEnd)
        {
            if(bPreserve > 0)
	        {
		        SelStart = Globals.ThisAddIn.Application.Selection.Start;
    		    SelEnd = Globals.ThisAddIn.Application.Selection.End;
		        nSelStart = SelStart;
		        nSelEnd = SelEnd;
                SelWas = Globals.ThisAddIn.Application.Selection.Start != Globals.ThisAddIn.Application.Selection.End;
		
		        if(bDirection > 0)
                    Globals.ThisAddIn.Application.Selection.End = Globals.ThisAddIn.Application.Selection.Start;
		        else
                    Globals.ThisAddIn.Application.Selection.Start = Globals.ThisAddIn.Application.Selection.End;
		        return;
	        }
	
	        Globals.ThisAddIn.Application.Selection.Start = SelStart;
	        Globals.ThisAddIn.Application.Selection.End = SelEnd;
        }

        /// <summary>
        /// Native service callback, by the "Service parameters" codes. The two questions answer 1
        /// or 0 in RetCode. RetriveSelection copies at most StrLen chars, its '\0' included, and
        /// returns the count copied without the '\0'.
        /// </summary>
        private void ORFO_ServiceCallBack(int Command, ref int RetCode, IntPtr lpReplStr, int StrLen)
        {
            Word.Selection sel = Globals.ThisAddIn.Application.Selection;
            // Read on every call, so it reflects edits made by earlier replacements.
            int nDocEnd = Globals.ThisAddIn.Application.ActiveDocument.Content.End;
            // Codes with no case here, such as 6 and 7, change nothing and leave RetCode as passed
            // in.
            switch (Command)
            {
                case IsBeginningOfDocument:
                    // Answers 1 only when the selection starts at position 0.
                    RetCode = (sel.Start == 0) ? 1 : 0;
                    break;
                case IsEndOfDocument:
                    RetCode = (sel.End == nDocEnd) ? 1 : 0;
                    break;
                case GoToBeginningOfDocument:
                    sel.SetRange(0, 0);
                    break;
                case GoToEndOfDocument:
                    sel.SetRange(nDocEnd, nDocEnd);
                    break;
                case PreserveSelection:
                    // Saves into the same statics that ORFO_ProcessSelection and ORFO_CallBackFind
                    // use.
                    SelStart = sel.Start;
                    SelEnd = sel.End;
                    SelWas = SelStart != SelEnd;
                    break;
                case RestoreSelection:
                    sel.SetRange(SelStart, SelEnd);
                    break;
                case ReplaceSelection:
                    // Exactly StrLen chars are read from lpReplStr, so a count that includes a
                    // terminating NUL inserts that NUL too.
                    sel.Text = Marshal.PtrToStringUni(lpReplStr, StrLen);
                    break;
                case RetriveSelection:
                    string strSel = sel.Text;
                    // With StrLen 10 and a 15-char selection, 9 chars plus the NUL are copied and
                    // RetCode becomes 9.
                    if (strSel.Length > StrLen - 1) strSel = strSel.Substring(0, StrLen - 1);
                    Marshal.Copy((strSel + "\0").ToCharArray(), 0, lpReplStr, strSel.Length + 1);
                    RetCode = strSel.Length;
                    break;
            }
        }

		/// <summary>
		/// True when the text contains '[', '&lt;' or '*'. For example, "дом*" is searched with
		/// wildcards while "дом?" is not, since '?' is not checked.
		/// </summary>
		public static bool IsSearchWildCard(string StrText)
		{
			bool bRetVal = false;
			bRetVal = bRetVal || (StrText.IndexOf("[") >= 0);
			bRetVal = bRetVal || (StrText.IndexOf("<") >= 0);
			bRetVal = bRetVal || (StrText.IndexOf("*") >= 0);
			return bRetVal;
		}
    }
}
