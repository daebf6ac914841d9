namespace TryAddin {
    
    /// ActivateDelegate
    public delegate void ActivateDelegate(System.IntPtr lpStr, int nLength);

    /// ApplicationInformationDelegate
    public delegate void ApplicationInformationDelegate(System.IntPtr lpVer, int nInfo);


    /// AtEndOfDocumentDelegate
    public delegate void AtEndOfDocumentDelegate(ref int RetCode);


    /// AtStartOfDocumentDelegate
    public delegate void AtStartOfDocumentDelegate(ref int IsAtStart);


    /// CharLeftDelegate
    public delegate void CharLeftDelegate();

    /// CharRightDelegate
    public delegate void CharRightDelegate();


    /// CmpBookMarksDelegate
    public delegate void CmpBookMarksDelegate(ref int Same, System.IntPtr lpBookmark1, int nLength1, System.IntPtr lpBookmark2, int nLength2);


    /// DeleteBookMark1Delegate
    public delegate void DeleteBookMark1Delegate(System.IntPtr lpString, int nLength);

    /// EditClearDelegate
    public delegate void EditClearDelegate(int nCountClear);

    /// EditCopyDelegate
    public delegate void EditCopyDelegate();

    /// EditFindDelegate
    public delegate void EditFindDelegate(System.IntPtr lpStr, int nLength, int wMask);


    /// EditFindFoundDelegate
    public delegate void EditFindFoundDelegate(ref int lpFound);


    /// EditGoToDelegate
    public delegate void EditGoToDelegate(System.IntPtr lpBookMark, int nLength);


    /// EditGoToDestDelegate
    public delegate void EditGoToDestDelegate(System.IntPtr lpItem, int nLength);


    /// EditPasteDelegate
    public delegate void EditPasteDelegate();

    /// EditReplaceDelegate
    public delegate void EditReplaceDelegate(System.IntPtr lpFindStr, int nFindLength, System.IntPtr lpReplaceStr, int nReplaceLength, int wMask, int wFlags);


    /// EndOfDocumentDelegate
    public delegate void EndOfDocumentDelegate(int nFlag);

    /// ExistingBookMarkDelegate
    public delegate void ExistingBookMarkDelegate(System.IntPtr lpBuffer, int nLength, ref int nFlagExists);


    /// FileCloseDelegate
    public delegate void FileCloseDelegate(int nCloseFlag);

    /// FileNameDelegate
    public delegate void FileNameDelegate(System.IntPtr strFileName, int nBufLength, int nNumber);


    /// FileNewDelegate
    public delegate void FileNewDelegate(System.IntPtr lpStr, int nLength);


    /// FileSummaryInfoDelegate
    public delegate void FileSummaryInfoDelegate(System.IntPtr Title, int nTLength, System.IntPtr KeyWords, int nKWLength);


    /// FindHeadingDelegate
    public delegate void FindHeadingDelegate(int nStartPos, int nHeadValue, ref int bFound);


    /// FindPatternDelegate
    public delegate void FindPatternDelegate(System.IntPtr lpStr, int nLength, int fTowardsBegin, int fMatchCase);

    /// GetApplicationLanguageDelegate
    public delegate void GetApplicationLanguageDelegate(ref int wLang);


    /// GetHwndDelegate
    public delegate void GetHwndDelegate(ref int lpHWND);


    /// GetScreenUpdatingDelegate
    public delegate void GetScreenUpdatingDelegate(ref int bUpdating);

    /// GetSelEndPosDelegate
    public delegate void GetSelEndPosDelegate(ref int nEndPos);


    /// GetSelStartPosDelegate
    public delegate void GetSelStartPosDelegate(ref int nStartPos);


    /// GetTextDelegate
    public delegate void GetTextDelegate(System.IntPtr lpStr, int nBufSize, int nStart, int nEnd);

    /// GetViewModeDelegate
    public delegate void GetViewModeDelegate(ref int nViewMode);

    /// HiddenDelegate
    public delegate void HiddenDelegate(int nFlagHidden);

    /// ORFO_CallBackFindDelegate
    public delegate void ORFO_CallBackFindDelegate(System.IntPtr lpBuf, int nLength, System.IntPtr lpFound, ref int nRetCode, uint bForward, ref int nStartWord, ref int nEndWord);

    /// ORFO_ServiceCallBackDelegate
    public delegate void ORFO_ServiceCallBackDelegate(int Command, ref int RetCode, System.IntPtr lpReplStr, int StrLen);

    /// ParaDownDelegate
    public delegate void ParaDownDelegate(int nCount, int fSelect);


    /// ParaUpDelegate
    public delegate void ParaUpDelegate(int nCount, int fSelect);

    /// PrintMessageDelegate
    public delegate void PrintMessageDelegate(System.IntPtr lpString, int nLength);

    /// ScreenUpdatingDelegate
    public delegate void ScreenUpdatingDelegate(int bUpdating);


    /// SelectAllDelegate
    public delegate void SelectAllDelegate();

    /// SelectCurWordDelegate
    public delegate void SelectCurWordDelegate();


    /// SelectCurrentSentenceDelegate
    public delegate void SelectCurrentSentenceDelegate();


    /// SelectionTextDelegate
    public delegate void SelectionTextDelegate(System.IntPtr lpBuffer, int nBufSize);


    /// ORFO_ProcessSelectionDelegate
    public delegate void ORFO_ProcessSelectionDelegate(uint bPreserve, uint bDirection, ref int nSelStart, ref int nSelEnd);

    /// SetBkColorDelegate
    public delegate void SetBkColorDelegate(int wColor);


    /// SetCharColorDelegate
    public delegate void SetCharColorDelegate(int wColor);


    /// SetDocumentDirtyDelegate
    public delegate void SetDocumentDirtyDelegate(int bDirty);


    /// SetSelRangeDelegate
    public delegate void SetSelRangeDelegate(int nStart, int nEnd);

    /// SetStartOfBookMarkDelegate
    public delegate void SetStartOfBookMarkDelegate(System.IntPtr lpBookmark1, int nLength1, System.IntPtr lpBookmark2, int nLength2);


    /// SetViewModeDelegate
    public delegate void SetViewModeDelegate(int nMode);

    /// StartOfDocumentDelegate
    public delegate void StartOfDocumentDelegate(int nFlag);


    /// TableSelectTableDelegate
    public delegate void TableSelectTableDelegate(ref int nRetCode);

    /// ToolsProtectDocumentDelegate
    public delegate void ToolsProtectDocumentDelegate();


    /// ToolsUnProtectDocumentDelegate
    public delegate void ToolsUnProtectDocumentDelegate();


    /// WaitCursorDelegate
    public delegate void WaitCursorDelegate(int nFlag);

    /// WindowNameDelegate
    public delegate void WindowNameDelegate(System.IntPtr lpBuffer);

}
