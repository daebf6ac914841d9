/*
 * Exposes Word automation to native code as a table of callbacks. CreateDelegates wraps static
 * methods in delegates, keeps them in an instance field, and returns one function pointer per
 * slot. Each callback acts on Globals.ThisAddIn.Application: the active document, its selection,
 * bookmarks, Find object, dialogs and window. Incoming strings arrive as a UTF-16 pointer plus a
 * character count. Results go back either through ref ints (1/0 flags or codes) or as
 * null-terminated UTF-16 copied into a caller buffer with Marshal.Copy, where counts are in
 * characters, not bytes.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Runtime.InteropServices;
using Word = Microsoft.Office.Interop.Word;
namespace TryAddin
{
  partial class Annotation
    {

        /// <summary>
        /// Both the class and title arguments are raw pointers, so GetHwnd can pass IntPtr.Zero as
        /// the class to match any class; the window handle comes back as an int.
        /// </summary>
        [DllImportAttribute("user32.dll",EntryPoint = "FindWindowW", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true,CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
        public static extern int FindWindow(IntPtr className, IntPtr windowName);

        /// <summary>
        /// Returns the handle of the window with keyboard focus on the calling thread's message
        /// queue, or 0 when there is none; GetHwnd uses it as a fallback.
        /// </summary>
        [DllImportAttribute("user32.dll",EntryPoint = "GetFocus", CharSet = System.Runtime.InteropServices.CharSet.Unicode, ExactSpelling = true,CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
        public static extern int GetFocus();
        
        /// <summary>
        /// Slot indexes are the contract with the native side, which calls through the returned
        /// array by position. Moving a delegate to another index changes which Word action that
        /// native entry runs.
        /// </summary>
        public IntPtr[] CreateDelegates()
        {
            // Slots 4, 12, 17, 39 to 42, 46 and 47 are never assigned, so the loop below turns
            // their null delegates into IntPtr.Zero.
            IntPtr[] p = new IntPtr[63];
            // Assigned to the field rather than a local: a pointer from
            // GetFunctionPointerForDelegate stays valid only while its delegate is not garbage
            // collected, and the field keeps every delegate reachable as long as this Annotation
            // is.
            CallBackDelegate = new System.Delegate[63];

            // Slots 0 and 3 both point at GetApplicationLanguage.
            CallBackDelegate[0]  = new GetApplicationLanguageDelegate(GetApplicationLanguage);
            CallBackDelegate[1]  = new ActivateDelegate(Activate);
            CallBackDelegate[2]  = new ApplicationInformationDelegate(ApplicationInformation);
            CallBackDelegate[3]  = new GetApplicationLanguageDelegate(GetApplicationLanguage);
            CallBackDelegate[5]  = new AtStartOfDocumentDelegate(AtStartOfDocument);
            CallBackDelegate[6]  = new AtEndOfDocumentDelegate(AtEndOfDocument);
            CallBackDelegate[7]  = new SetBkColorDelegate(SetBkColor);
            CallBackDelegate[8]  = new SetCharColorDelegate(SetCharColor);
            CallBackDelegate[9]  = new CharLeftDelegate(CharLeft);
            CallBackDelegate[10] = new CharRightDelegate(CharRight);
            CallBackDelegate[11] = new CmpBookMarksDelegate(CmpBookMarks);
            CallBackDelegate[13] = new DeleteBookMark1Delegate(DeleteBookMark1);
            CallBackDelegate[14] = new EditClearDelegate(EditClear);
            CallBackDelegate[15] = new EditCopyDelegate(EditCopy);
            CallBackDelegate[16] = new EditFindDelegate(EditFind);
            CallBackDelegate[18] = new EditFindFoundDelegate(EditFindFound);
            CallBackDelegate[19] = new EditGoToDelegate(EditGoTo);
            CallBackDelegate[20] = new EditGoToDestDelegate(EditGoToDest);
            CallBackDelegate[21] = new EditPasteDelegate(EditPaste);
            CallBackDelegate[22] = new EditReplaceDelegate(EditReplace);
            CallBackDelegate[23] = new SelectAllDelegate(SelectAll);
            CallBackDelegate[24] = new EndOfDocumentDelegate(EndOfDocument);
            CallBackDelegate[25] = new ExistingBookMarkDelegate(ExistingBookMark);
            CallBackDelegate[26] = new FileNameDelegate(FileName);
            CallBackDelegate[27] = new FileCloseDelegate(FileClose);
            CallBackDelegate[28] = new FileNewDelegate(FileNew);
            CallBackDelegate[29] = new FileSummaryInfoDelegate(FileSummaryInfo);
            CallBackDelegate[30] = new FindHeadingDelegate(FindHeading);
            CallBackDelegate[31] = new FindPatternDelegate(FindPattern);
            CallBackDelegate[32] = new GetHwndDelegate(GetHwnd);
            CallBackDelegate[33] = new GetScreenUpdatingDelegate(GetScreenUpdating);
            CallBackDelegate[34] = new GetSelStartPosDelegate(GetSelStartPos);
            CallBackDelegate[35] = new GetSelEndPosDelegate(GetSelEndPos);
            CallBackDelegate[36] = new GetTextDelegate(GetText);
            CallBackDelegate[37] = new GetViewModeDelegate(GetViewMode);
            CallBackDelegate[38] = new HiddenDelegate(Hidden);
            CallBackDelegate[43] = new ParaDownDelegate(ParaDown);
            CallBackDelegate[44] = new ParaUpDelegate(ParaUp);
            CallBackDelegate[45] = new PrintMessageDelegate(PrintMessage);
            CallBackDelegate[48] = new ScreenUpdatingDelegate(ScreenUpdating);
            CallBackDelegate[49] = new SelectCurrentSentenceDelegate(SelectCurrentSentence);
            CallBackDelegate[50] = new SelectCurWordDelegate(SelectCurWord);
            CallBackDelegate[51] = new SelectionTextDelegate(SelectionText);
            CallBackDelegate[52] = new SetDocumentDirtyDelegate(SetDocumentDirty);
            CallBackDelegate[53] = new SetSelRangeDelegate(SetSelRange);
            CallBackDelegate[54] = new SetStartOfBookMarkDelegate(SetStartOfBookMark);
            CallBackDelegate[55] = new StartOfDocumentDelegate(StartOfDocument);
            CallBackDelegate[56] = new SetViewModeDelegate(SetViewMode);
            CallBackDelegate[57] = new TableSelectTableDelegate(TableSelectTable);
            CallBackDelegate[58] = new ToolsProtectDocumentDelegate(ToolsProtectDocument);
            CallBackDelegate[59] = new ToolsUnProtectDocumentDelegate(ToolsUnProtectDocument);
            CallBackDelegate[60] = new WaitCursorDelegate(WaitCursor);
            CallBackDelegate[61] = new WindowNameDelegate(WindowName);

            // The loop stops at 61, so slot 62 keeps the array's default IntPtr.Zero.
            for (int i = 0; i < 62; i++)
            {
                p[i] = (CallBackDelegate[i] != null) ? Marshal.GetFunctionPointerForDelegate(CallBackDelegate[i]) : IntPtr.Zero;
            }
            return p;
        }
        
        /// <summary>
        /// Owns the callback delegates for the lifetime of this instance. Recreating or clearing
        /// the array while native code still holds the old pointers would leave those pointers
        /// aimed at collectable delegates.
        /// </summary>
        private System.Delegate[] CallBackDelegate;

      /// <summary>
      /// Returns Word's MsoLanguageID as an int, for example 1033 for US English.
      /// </summary>
      public static void GetApplicationLanguage(ref int wLang)
      {
        wLang = Convert.ToInt32(Globals.ThisAddIn.Application.Language);
      }

    /// <summary>
    /// wMask bits map to Find options: 1 forward, 2 whole word, 4 match case, 8 wildcards, 16
    /// sounds like, 64 use formatting, 128 wrap through the document (otherwise stop at the end).
    /// For example, wMask 5 searches forward and case-sensitive. No replacement is done, and the
    /// result is read afterwards through EditFindFound.
    /// </summary>
    public static void EditFind(System.IntPtr lpStr, int nLength, int wMask)
    {
      String pFindText = Marshal.PtrToStringUni(lpStr, nLength);
      object FindText = pFindText;
      object NoMatch = false;
      object ReplaceWith = "";
      object Forward = (wMask & 1) != 0;
      object Wrap = ((wMask & 128) != 0) ? Word.WdFindWrap.wdFindContinue : Word.WdFindWrap.wdFindStop;
      object Format = (wMask & 64) != 0;
      object MatchWildcards = (wMask & 8) != 0;
      object MatchWholeWord = (wMask & 2) != 0;
      object MatchSoundsLike = (wMask & 16) != 0;
      object MatchCase = (wMask & 4) != 0;
      object Replace = Word.WdReplace.wdReplaceNone;
      // Execute's positional order is FindText, MatchCase, MatchWholeWord, MatchWildcards,
      // MatchSoundsLike, MatchAllWordForms, Forward, Wrap, Format, ReplaceWith, Replace, then four
      // language-specific flags; NoMatch (false) fills MatchAllWordForms and those last four.
      Globals.ThisAddIn.Application.Selection.Find.Execute(ref FindText, ref MatchCase, ref MatchWholeWord, ref MatchWildcards,
                                                             ref MatchSoundsLike, ref NoMatch, ref Forward,
                                                             ref Wrap, ref Format, ref ReplaceWith,
                                                             ref Replace, ref NoMatch, ref NoMatch,
                                                             ref NoMatch, ref NoMatch);
    }

    /// <summary>
    /// Reports the outcome of the most recent Execute on the selection's Find object, so it is
    /// meaningful only after EditFind, EditReplace or FindPattern.
    /// </summary>
    public static void EditFindFound(ref int lpFound)
    {
      lpFound = Globals.ThisAddIn.Application.Selection.Find.Found ? 1 : 0;
    }

    /// <summary>
    /// Uses the same wMask option bits as EditFind. A replace mode is chosen only when its bit is
    /// set in both wMask and wFlags: 512 replaces one, 1024 replaces all. For example, wMask 1025
    /// with wFlags 1024 searches forward and replaces every match; with no shared bit it only
    /// finds.
    /// </summary>
    public static void EditReplace(IntPtr lpFindStr, int nFindLength, IntPtr lpReplaceStr, int nReplaceLength, int wMask, int wFlags)
    {
      String pFindText = Marshal.PtrToStringUni(lpFindStr, nFindLength);
      String pReplaceText = Marshal.PtrToStringUni(lpReplaceStr, nReplaceLength);
      object FindText = pFindText;
      object NoMatch = false;
      object Forward = (wMask & 1) != 0;
      object Wrap = ((wMask & 128) != 0) ? Word.WdFindWrap.wdFindContinue : Word.WdFindWrap.wdFindStop;
      object Format = (wMask & 64) != 0;
      object MatchWildcards = (wMask & 8) != 0;
      object MatchWholeWord = (wMask & 2) != 0;
      object MatchSoundsLike = (wMask & 16) != 0;
      object MatchCase = (wMask & 4) != 0;
      object Replace = Word.WdReplace.wdReplaceNone;
      object ReplaceWith = pReplaceText;
      if ((wMask & wFlags & 512) != 0)
        Replace = Word.WdReplace.wdReplaceOne;
      // Checked after the 512 test, so replace-all wins when both bits are set in both masks.
      if ((wMask & wFlags & 1024) != 0)
        Replace = Word.WdReplace.wdReplaceAll;
      Globals.ThisAddIn.Application.Selection.Find.Execute(ref FindText, ref MatchCase, ref MatchWholeWord, ref MatchWildcards,
                                                            ref MatchSoundsLike, ref NoMatch, ref Forward,
                                                            ref Wrap, ref Format, ref ReplaceWith,
                                                            ref Replace, ref NoMatch, ref NoMatch,
                                                            ref NoMatch, ref NoMatch);
    }

    /// <summary>
    /// The passed string goes to Documents.Add as its Template argument; the new document is a
    /// visible blank document, not a template.
    /// </summary>
    public static void FileNew(IntPtr lpStr, int nLength)
    {
      object FileName = Marshal.PtrToStringUni(lpStr, nLength);

      object NewTemplate = false;
      object Visible = true;
      object DocumentType = Word.WdNewDocumentType.wdNewBlankDocument;
      Globals.ThisAddIn.Application.Documents.Add(ref FileName, ref NewTemplate, ref DocumentType, ref Visible);
    }

    /// <summary>
    /// Reads the current title and keywords from the summary dialog, overwrites only those whose
    /// length is positive, then applies them through Execute. Dialog members are reached by late
    /// binding on the dialog object's own type because Word.Dialog does not declare them.
    /// </summary>
    public static void FileSummaryInfo(IntPtr Title, int nTLength, IntPtr KeyWords, int nKWLength)
    {
      String pTitle = "";
      String pKeyWords = "";

      Word.Dialog dlg = Globals.ThisAddIn.Application.Dialogs[Word.WdWordDialog.wdDialogFileSummaryInfo];
      Type dlgType = dlg.GetType();
      pTitle = (String)dlgType.InvokeMember("Title", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public, null, dlg, null);
      pKeyWords = (String)dlgType.InvokeMember("KeyWords", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public, null, dlg, null);
      if (nTLength > 0)
      {
        pTitle = Marshal.PtrToStringUni(Title, nTLength);
      }
      if (nKWLength > 0)
      {
        pKeyWords = Marshal.PtrToStringUni(KeyWords, nKWLength);
      }
      dlgType.InvokeMember("Title", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public, null, dlg, new object[] { pTitle });
      dlgType.InvokeMember("KeyWords", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.Public, null, dlg, new object[] { pKeyWords });
      // Dialog.Execute applies the dialog's current settings without showing the dialog.
      dlg.Execute();
    }

    /// <summary>
    /// Writes the active document's full path, or just its name when it has never been saved (empty
    /// Path), followed by a terminator. For example, Path C:\Docs and Name a.docx give
    /// "C:\Docs\a.docx\0", 15 characters.
    /// </summary>
    public static void FileName(IntPtr strFileName, int nBufLength, int nNumber)
    {
      String pFileName;

      if (Globals.ThisAddIn.Application.ActiveDocument.Path != "")
      {
        pFileName = Globals.ThisAddIn.Application.ActiveDocument.Path + "\\" + Globals.ThisAddIn.Application.ActiveDocument.Name + '\0';
      }
      else
      {
        pFileName = Globals.ThisAddIn.Application.ActiveDocument.Name + '\0';
      }
      int length = pFileName.Length;
      if (length > 0)
      {
        // At most nBufLength characters are copied, and a negative nBufLength copies nothing
        // because of Math.Max.
        Marshal.Copy(pFileName.ToCharArray(), 0, strFileName, Math.Max(0, Math.Min(nBufLength, length)));
      }
    }

    /// <summary>
    /// nInfo selects what is written: 2 the Word version string, 3 "1" or "0" for SpecialMode, 16
    /// the product language ID as decimal text. Any other code writes nothing to the buffer.
    /// </summary>
    public static void ApplicationInformation(IntPtr lpVer, int nInfo)
    {
      String pVersion = "";

      if (nInfo == 2)
      {
        pVersion = Globals.ThisAddIn.Application.Version;
      }
      if (nInfo == 3)
      {
        if (Globals.ThisAddIn.Application.SpecialMode)
        {
          pVersion = "1";
        }
        else
        {
          pVersion = "0";
        }
      }
      if (nInfo == 16)
      {
        pVersion = Convert.ToString(Globals.ThisAddIn.Application.get_International(Word.WdInternationalIndex.wdProductLanguageID));
      }
      if (pVersion.Length > 0)
      {
        // Copies the text plus its terminator, so the buffer must hold at least Length + 1
        // characters.
        Marshal.Copy((pVersion + '\0').ToCharArray(), 0, lpVer, pVersion.Length + 1);
      }
    }

    /// <summary>
    /// Extends the selection one character to the left rather than moving the insertion point.
    /// </summary>
    public static void CharLeft()
    {
      object unit = Word.WdUnits.wdCharacter;
      object count = 1;
      object extend = Word.WdMovementType.wdExtend;
      Globals.ThisAddIn.Application.Selection.MoveLeft(ref unit, ref count, ref extend);
    }

    /// <summary>
    /// Moves one character right with wdMove, so a non-empty selection collapses instead of
    /// growing.
    /// </summary>
    public static void CharRight()
    {
      object unit = Word.WdUnits.wdCharacter;
      object count = 1;
      object extend = Word.WdMovementType.wdMove;
      Globals.ThisAddIn.Application.Selection.MoveRight(ref unit, ref count, ref extend);
    }

    /// <summary>
    /// Selects the bookmark whose name is given. Any exception GoTo throws is swallowed, so the
    /// native caller sees no error.
    /// </summary>
    public static void EditGoTo(IntPtr lpBookMark, int nLength)
    {
      String pItem = Marshal.PtrToStringUni(lpBookMark, nLength);
      try
      {
        object Item = pItem;
        object What = Word.WdGoToItem.wdGoToBookmark;
        object Which = null;
        object Count = null;
        Globals.ThisAddIn.Application.Selection.GoTo(ref What, ref Which, ref Count, ref Item);
      }
      catch (Exception) 
      {
      }
    }

    /// <summary>
    /// Passes the string as the GoTo Name for a field target. Unlike EditGoTo there is no catch, so
    /// a failing GoTo raises its exception to the caller.
    /// </summary>
    public static void EditGoToDest(IntPtr lpItem, int nLength)
    {
      object Item = Marshal.PtrToStringUni(lpItem, nLength);
      object What = Word.WdGoToItem.wdGoToField;
      object Which = null;
      object Count = null;
      Globals.ThisAddIn.Application.Selection.GoTo(ref What, ref Which, ref Count, ref Item);
    }

    public static void SelectAll()
    {
      Globals.ThisAddIn.Application.Selection.WholeStory();
    }

    /// <summary>
    /// Makes the open document whose window caption or name is given the active one. An unknown
    /// name leaves the active document as it is.
    /// </summary>
    public static void Activate(IntPtr lpStr, int nLength)
    {
      String pName = Marshal.PtrToStringUni(lpStr, nLength);
      // Documents are checked in collection order and the first match by caption or name is
      // activated.
      foreach (Word.Document doc in Globals.ThisAddIn.Application.Documents)
      {
        if (doc.ActiveWindow.Caption == pName || doc.Name == pName)
        {
          doc.Activate();
          return;
        }
      }
    }

    /// <summary>
    /// Reports 1 when the selection begins at character position 0, whether or not it is collapsed.
    /// </summary>
    public static void AtStartOfDocument(ref int IsAtStart)
    {
      IsAtStart = (Globals.ThisAddIn.Application.Selection.Start == 0) ? 1 : 0;
    }

    /// <summary>
    /// Compares the selection's end with the end of the main text story; a selection in another
    /// story, such as a header, is compared against the main story's end too.
    /// </summary>
    public static void AtEndOfDocument(ref int RetCode)
    {
      RetCode = (Globals.ThisAddIn.Application.Selection.End == Globals.ThisAddIn.Application.ActiveDocument.Content.End) ? 1 : 0;
    }

    /// <summary>
    /// nFlag equal to wdMove (0) moves the insertion point to the start of the story; any other
    /// value extends the selection there.
    /// </summary>
    public static void StartOfDocument(int nFlag)
    {
      object extend = Word.WdMovementType.wdExtend;
      object unit = Word.WdUnits.wdStory;

      if (nFlag == Convert.ToInt32(Word.WdMovementType.wdMove))
      {
        extend = Word.WdMovementType.wdMove;
      }
      Globals.ThisAddIn.Application.Selection.HomeKey(ref unit, ref extend);
    }

    /// <summary>
    /// Same flag rule as StartOfDocument: 0 moves to the end of the story, anything else extends
    /// the selection to it.
    /// </summary>
    public static void EndOfDocument(int nFlag)
    {
      object extend = Word.WdMovementType.wdExtend;
      object unit = Word.WdUnits.wdStory;

      if (nFlag == Convert.ToInt32(Word.WdMovementType.wdMove))
      {
        extend = Word.WdMovementType.wdMove;
      }
      Globals.ThisAddIn.Application.Selection.EndKey(ref unit, ref extend);
    }

    /// <summary>
    /// Any nonzero mode selects print layout; 0 selects normal view.
    /// </summary>
    public static void SetViewMode(int nMode)
    {
      Globals.ThisAddIn.Application.ActiveDocument.ActiveWindow.View.Type = ((nMode == 0)) ? Microsoft.Office.Interop.Word.WdViewType.wdNormalView : Microsoft.Office.Interop.Word.WdViewType.wdPrintView;
    }

    /// <summary>
    /// Returns the raw WdViewType value, which is not the 0/nonzero code SetViewMode accepts.
    /// </summary>
    public static void GetViewMode(ref int nViewMode)
    {
      nViewMode = Convert.ToInt32(Globals.ThisAddIn.Application.ActiveDocument.ActiveWindow.View.Type);
    }

    /// <summary>
    /// Returns 0 after selecting the document's first table (Tables is 1-based). Otherwise it
    /// returns 5003, both when there is no table and when Select throws.
    /// </summary>
    public static void TableSelectTable(ref int nRetCode)
    {
      nRetCode = 5003;
      try
      {
        if (Globals.ThisAddIn.Application.ActiveDocument.Tables.Count > 0)
        {
          Globals.ThisAddIn.Application.ActiveDocument.Tables[1].Select();
          nRetCode = 0;
        }
      }
      catch (Exception) 
      {
      }
    }

    public static void WaitCursor(int nFlag)
    {
    }

    /// <summary>
    /// Positions are character offsets in the selection's story; Word collapses or reorders them if
    /// start is past end.
    /// </summary>
    public static void SetSelRange(int nStart, int nEnd)
    {
      Globals.ThisAddIn.Application.Selection.SetRange(nStart, nEnd);
    }

    public static void GetSelStartPos(ref int nStartPos)
    {
      nStartPos = Globals.ThisAddIn.Application.Selection.Start;
    }

    public static void GetSelEndPos(ref int nEndPos)
    {
      nEndPos = Globals.ThisAddIn.Application.Selection.End;
    }

    public static void FindHeading(int nStartPos, int nHeadValue, ref int bFound)
    {
      bFound = 0;
    }

    /// <summary>
    /// The int is cast straight to WdColorIndex and applied as the highlight on the selected range.
    /// </summary>
    public static void SetBkColor(int wColor)
    {
      Globals.ThisAddIn.Application.Selection.Range.HighlightColorIndex = (Word.WdColorIndex)wColor;
    }

    /// <summary>
    /// Sets the font color by index in the same WdColorIndex numbering that SetBkColor uses.
    /// </summary>
    public static void SetCharColor(int wColor)
    {
      Globals.ThisAddIn.Application.Selection.Font.ColorIndex  = (Word.WdColorIndex)wColor;
    }

    /// <summary>
    /// A failing copy, such as one with nothing to copy, is swallowed.
    /// </summary>
    public static void EditCopy()
    {
      try
      {
        Globals.ThisAddIn.Application.Selection.Copy();
      }
      catch (Exception) 
      {
      }
    }

    /// <summary>
    /// Passes nCountClear to Range.Delete in character units; Word applies it relative to the
    /// selection's range.
    /// </summary>
    public static void EditClear(int nCountClear)
    {
      object unit = Word.WdUnits.wdCharacter;
      object count = nCountClear;
      Globals.ThisAddIn.Application.Selection.Range.Delete(ref unit,ref count);
    }

    public static void EditPaste()
    {
      Globals.ThisAddIn.Application.Selection.Paste();
    }

    /// <summary>
    /// Flips the incoming code so 0 saves changes, 1 prompts, and 2 discards. For example, input 0
    /// gives 2 (wdSaveChanges). Any other input, such as 3 giving -1, closes without saving.
    /// </summary>
    public static void FileClose(int nCloseFlag)
    {
      nCloseFlag = 2 - nCloseFlag;
      object SaveFlag = Word.WdSaveOptions.wdDoNotSaveChanges;
      object FormatFlag = Word.WdOriginalFormat.wdOriginalDocumentFormat;
      object Route = false;

      if (nCloseFlag == 1)
      {
        SaveFlag = Word.WdSaveOptions.wdPromptToSaveChanges;
      }
      if (nCloseFlag == 2)
      {
        SaveFlag = Word.WdSaveOptions.wdSaveChanges;
      }
      Word._Document doc = Globals.ThisAddIn.Application.ActiveDocument;
      doc.Close(ref SaveFlag, ref FormatFlag, ref Route);
    }

    /// <summary>
    /// Writes 1 when Word is redrawing the screen and 0 when updates are suspended.
    /// </summary>
    public static void GetScreenUpdating(ref int bUpdating)
    {
      bUpdating = Globals.ThisAddIn.Application.ScreenUpdating ? 1 : 0;
    }

    /// <summary>
    /// Any nonzero value turns updating on.
    /// </summary>
    public static void ScreenUpdating(int bUpdating)
    {
      Globals.ThisAddIn.Application.ScreenUpdating = Convert.ToBoolean(bUpdating);
    }

    /// <summary>
    /// Word's Saved flag is the reverse of dirty: 0 marks the document saved, any nonzero value
    /// leaves it needing a save.
    /// </summary>
    public static void SetDocumentDirty(int bDirty)
    {
      Globals.ThisAddIn.Application.ActiveDocument.Saved = (bDirty == 0);
    }

    /// <summary>
    /// Copies the selection text plus terminator, capped at nBufSize characters. For example, "abc"
    /// into a 10-char buffer writes 4 chars, "abc\0".
    /// </summary>
    public static void SelectionText(IntPtr lpBuffer, int nBufSize)
    {
      String pBuffer = Globals.ThisAddIn.Application.Selection.Text + '\0';
      Marshal.Copy(pBuffer.ToCharArray(), 0, lpBuffer, Math.Min(nBufSize,pBuffer.Length));
    }

    /// <summary>
    /// Writes 1 or 0 for whether the active document has a bookmark with this name.
    /// </summary>
    public static void ExistingBookMark(IntPtr lpBuffer, int nLength, ref int nFlagExists)
    {
      String pBuffer = Marshal.PtrToStringUni(lpBuffer, nLength);
      nFlagExists = Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists(pBuffer) ? 1 : 0;
    }

    /// <summary>
    /// Sets Same to WordBasic's CmpBookmarks code: 0 same, 1 bm1 wholly after bm2, 2 wholly before,
    /// 3 after and overlapping, 4 before and overlapping, 5 bm1 encloses bm2, 6 bm2 encloses bm1,
    /// 7 same start and bm1 longer, 8 same start and bm2 longer, 9 same end and bm1 longer, 10 same
    /// end and bm2 longer, 11 bm1 after and adjacent, 12 before and adjacent, 13 one or both missing.
    /// </summary>
    public static void CmpBookMarks(ref int Same, IntPtr lpBookmark1, int nLength1, IntPtr lpBookmark2, int nLength2)
    {
      // Kept as object because Bookmarks.Item takes its index by ref object.
      object Index1 = Marshal.PtrToStringUni(lpBookmark1, nLength1);
      object Index2 = Marshal.PtrToStringUni(lpBookmark2, nLength2);
      Word.Bookmarks marks = Globals.ThisAddIn.Application.ActiveDocument.Bookmarks;
      // Both names are checked before Item is called, so a missing bookmark returns 13 instead of
      // making Item throw.
      if (!marks.Exists((String)Index1) || !marks.Exists((String)Index2))
      {
        Same = 13;
        return;
      }
      int nStart1 = marks.Item(ref Index1).Start, nEnd1 = marks.Item(ref Index1).End;
      int nStart2 = marks.Item(ref Index2).Start, nEnd2 = marks.Item(ref Index2).End;
      // Order matters: identical ranges are tested first, so two collapsed bookmarks at 5..5 give
      // 0, not adjacency 11. Later branches assume the ranges overlap. For example, bm1 10..20 and
      // bm2 15..25 fail every test down to the last, which yields 4 because 10 is not greater than
      // 15.
      if (nStart1 == nStart2 && nEnd1 == nEnd2) Same = 0;
      else if (nStart1 == nEnd2) Same = 11;
      else if (nEnd1 == nStart2) Same = 12;
      else if (nStart1 > nEnd2) Same = 1;
      else if (nEnd1 < nStart2) Same = 2;
      else if (nStart1 == nStart2) Same = (nEnd1 > nEnd2) ? 7 : 8;
      else if (nEnd1 == nEnd2) Same = (nStart1 < nStart2) ? 9 : 10;
      else if (nStart1 < nStart2 && nEnd1 > nEnd2) Same = 5;
      else if (nStart1 > nStart2 && nEnd1 < nEnd2) Same = 6;
      else Same = (nStart1 > nStart2) ? 3 : 4;
    }

    /// <summary>
    /// Deletes the named bookmark only if it exists; a missing name does nothing.
    /// </summary>
    public static void DeleteBookMark1(IntPtr lpString, int nLength)
    {
      object Index = Marshal.PtrToStringUni(lpString, nLength);
      if (Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Exists((String)Index))
      {
        Globals.ThisAddIn.Application.ActiveDocument.Bookmarks.Item(ref Index).Delete();
      }
    }

    /// <summary>
    /// Puts a collapsed bookmark named bm2 at the start of bm1, or collapses bm1 to its start when
    /// bm2 is empty. A missing bm1 does nothing.
    /// </summary>
    public static void SetStartOfBookMark(IntPtr lpBookmark1, int nLength1, IntPtr lpBookmark2, int nLength2)
    {
      // Index is an object so it can be passed by ref to Bookmarks.Item.
      object Index = Marshal.PtrToStringUni(lpBookmark1, nLength1);
      String pName2 = (nLength2 > 0) ? Marshal.PtrToStringUni(lpBookmark2, nLength2) : "";
      Word.Document doc = Globals.ThisAddIn.Application.ActiveDocument;
      if (doc.Bookmarks.Exists((String)Index))
      {
        object Start = doc.Bookmarks.Item(ref Index).Start;
        object Range = doc.Range(ref Start, ref Start);
        // Adding under bm1's own name redefines that bookmark as the collapsed range at its old
        // start.
        doc.Bookmarks.Add((pName2.Length > 0) ? pName2 : (String)Index, ref Range);
      }
    }

    /// <summary>
    /// Looks up Word's top-level window by the application caption. If FindWindow finds none and
    /// returns 0, it falls back to whichever window has focus.
    /// </summary>
    public static void GetHwnd(ref int lpHWND)
    {
      String pWindowName = Globals.ThisAddIn.Application.Caption + '\0';
      // A BSTR is UTF-16 memory, so FindWindowW can read it directly as a wide string; it is freed
      // right after the lookup.
      IntPtr pBstrName = Marshal.StringToBSTR(pWindowName);
      lpHWND = FindWindow(IntPtr.Zero, pBstrName);
      Marshal.FreeBSTR(pBstrName);
      if (lpHWND == 0)
      {
        lpHWND = GetFocus();
      }
    }

    /// <summary>
    /// Reads the active document's text between two character positions, appends a terminator, and
    /// copies at most nBufSize characters. For example, 0..5 of "Hello world" into a buffer of 100
    /// writes "Hello\0", 6 characters.
    /// </summary>
    public static void GetText(IntPtr lpStr, int nBufSize, int nStart, int nEnd)
    {
      object startRange = nStart;
      object endRange = nEnd;
      String pBuffer = Globals.ThisAddIn.Application.ActiveDocument.Range(ref startRange, ref endRange).Text + '\0';
      int length = pBuffer.Length;
      if (length > 0)
      {
        nBufSize = Math.Min(nBufSize, length);
        Marshal.Copy(pBuffer.ToCharArray(), 0, lpStr, Math.Min(nBufSize, pBuffer.Length));
      }
    }

    /// <summary>
    /// Any nonzero flag makes the selected text hidden; 0 shows it.
    /// </summary>
    public static void Hidden(int nFlagHidden)
    {
      Globals.ThisAddIn.Application.Selection.Font.Hidden = (nFlagHidden == 0) ? 0 : 1;
    }

    public static void FindPattern(IntPtr lpStr, int nLength, int fTowardsBegin, int fMatchCase)
    {
      // Records the old start and end so the search can begin just beyond the current selection.
      int nOldSelStart = Globals.ThisAddIn.Application.Selection.Start;
      // End defaults to Start and is replaced by the real End only when the selection is active.
      int nOldSelEnd = Globals.ThisAddIn.Application.Selection.Start;
      if (Globals.ThisAddIn.Application.Selection.Active)
      {
        nOldSelEnd = Globals.ThisAddIn.Application.Selection.End;
      }
      // A forward search collapses the selection one character past the old end, and a backward
      // one one character before the old start, so the text now selected is not found again.
      if (fTowardsBegin == 0)
      {
        Globals.ThisAddIn.Application.Selection.Start  = nOldSelEnd + 1;
        Globals.ThisAddIn.Application.Selection.End     = nOldSelEnd + 1;
      }
      else
      {
        Globals.ThisAddIn.Application.Selection.End     = nOldSelStart - 1;
        Globals.ThisAddIn.Application.Selection.Start   = nOldSelStart - 1;
      }

      object ReplaceWith = "";
      object Replace = Word.WdReplace.wdReplaceNone;
      // The search wraps around the document, so it always continues past the end or start.
      object Wrap = Word.WdFindWrap.wdFindContinue;
      object NoMatch = false;
      object FindText = Marshal.PtrToStringUni(lpStr,nLength);
      object Forward = fTowardsBegin == 0;
      // Wildcards are switched on when '[' or '<' appears anywhere, the first character included.
      // For example "a[bc]" and "<word" both match with wildcards.
      object MatchWildcards = (Marshal.PtrToStringUni(lpStr, nLength)).IndexOfAny(new char[]{'[','<'}) >= 0;
      object MatchCase = fMatchCase != 0;
      // Find keeps formatting criteria from earlier searches; clearing them stops those from
      // restricting this search.
      Globals.ThisAddIn.Application.Selection.Find.ClearFormatting();
      Globals.ThisAddIn.Application.Selection.Find.Execute(ref FindText, ref MatchCase, ref MatchWildcards, ref MatchWildcards,
                                                        ref NoMatch, ref NoMatch, ref Forward,
                                                        ref Wrap, ref NoMatch, ref ReplaceWith,
                                                        ref Replace, ref NoMatch, ref NoMatch,
                                                        ref NoMatch, ref NoMatch);
    }
    
    /// <summary>
    /// The first word usually carries its trailing spaces, and these are trimmed one character at a
    /// time. A word of spaces alone is trimmed to a caret at its start.
    /// </summary>
    public static void SelectCurWord()
    {
      Globals.ThisAddIn.Application.Selection.Words.First.Select();
      // End > Start is tested first, so Text is never indexed once the selection has collapsed to
      // a caret.
      while(Globals.ThisAddIn.Application.Selection.End > Globals.ThisAddIn.Application.Selection.Start && Globals.ThisAddIn.Application.Selection.Text[Globals.ThisAddIn.Application.Selection.Text.Length - 1] == ' ')
      {
        Globals.ThisAddIn.Application.Selection.End = Globals.ThisAddIn.Application.Selection.End - 1;
      }
    }

    /// <summary>
    /// Selects the first whole sentence touched by the current selection.
    /// </summary>
    public static void SelectCurrentSentence()
    {
      Globals.ThisAddIn.Application.Selection.Sentences.First.Select();
    }

    /// <summary>
    /// Copies the active window's caption plus terminator with no size limit from the caller; an
    /// empty caption writes nothing.
    /// </summary>
    public static void WindowName(IntPtr lpBuffer)
    {
      String pName = Globals.ThisAddIn.Application.ActiveWindow.Caption;
      if (pName.Length > 0)
      {
        pName += '\0';
        Marshal.Copy(pName.ToCharArray(), 0, lpBuffer, pName.Length);
      }
    }
    
    public static void ToolsProtectDocument()
    {
    }
    
    public static void ToolsUnProtectDocument()
    {
    }

    /// <summary>
    /// Shows the text in Word's status bar.
    /// </summary>
    public static void PrintMessage(IntPtr lpString, int nLength)
    {
      string pString = Marshal.PtrToStringUni(lpString, nLength);
      Globals.ThisAddIn.Application.StatusBar = pString;
    }

    /// <summary>
    /// fSelect equal to wdMove (0) moves down nCount paragraphs; any other value extends the
    /// selection.
    /// </summary>
    public static void ParaDown(int nCount, int fSelect)
    {
      object MovementType = Word.WdMovementType.wdMove;
      if (fSelect != Convert.ToInt32(Word.WdMovementType.wdMove))
      {
        MovementType = Word.WdMovementType.wdExtend;
      }
      object Unit = Word.WdUnits.wdParagraph;
      object Count = nCount;
      Globals.ThisAddIn.Application.Selection.MoveDown(ref Unit, ref Count, ref MovementType);
    }

    /// <summary>
    /// Same flag rule as ParaDown, moving or extending up by nCount paragraphs.
    /// </summary>
    public static void ParaUp(int nCount, int fSelect)
    {
      object MovementType = Word.WdMovementType.wdMove;
      if (fSelect != Convert.ToInt32(Word.WdMovementType.wdMove))
      {
        MovementType = Word.WdMovementType.wdExtend;
      }
      object Unit = Word.WdUnits.wdParagraph;
      object Count = nCount;
      Globals.ThisAddIn.Application.Selection.MoveUp(ref Unit, ref Count, ref MovementType);
    }
  }
} //Namespace TryAddin
