/* Plain stand-in for the device's own coredll.dll, which no machine here has:
   SendMessage prints the message it was handed and returns 0. */
#include <stdio.h>

int SendMessage(void *hWnd, unsigned int msg, int wParam, int lParam) {
	printf("SendMessage %p 0x%x %d %d\n", hWnd, msg, wParam, lParam);
	fflush(stdout);
	return 0;
}
