/* Stand-in for Windows' user32.dll, which Mono lacks off Windows: the three functions that
   frmSmartScreen imports, with its signatures. There is no window to embed or move here,
   so each call only returns: SetParent, no previous parent; the other two, success. */

void *SetParent( void *hWndChild, void *hWndNewParent ) {
  return 0;
}

int MoveWindow( void *handle, int x, int y, int w, int h, int repaint ) {
  return 1;
}

int SetForegroundWindow( void *hWnd ) {
  return 1;
}
