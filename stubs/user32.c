/* Stand-in for Windows' user32.dll: the two calls BtnManager_inGame makes for a borderless window.
   There is no window here, so they do nothing. */
void *GetForegroundWindow(void)
{
    return 0;
}

void SetWindowPos(void *hwnd, void *hwndInsertAfter, int x, int y, int width, int height, unsigned int flags)
{
}
