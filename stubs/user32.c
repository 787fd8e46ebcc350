/* Stand-in of Windows' user32.dll, written for the project's scripts: the two functions that
   UI_PanelEnregistrement imports. The game has one window; ShowWindow changes its state and says so
   on standard output. Built by UnityEngine.csproj as libuser32.dll.so, a name that .NET's loader
   tries for "user32.dll" on Linux. */
#include <stdio.h>

static char fenetre;                     /* the game's one window: its handle is this address */
static const char *etat = "shown";

void *GetActiveWindow(void)
{
	return &fenetre;
}

/* Returns nonzero if the window was visible before the call, as Windows does. */
int ShowWindow(void *hwnd, int nCmdShow)
{
	int visible;

	if (hwnd != &fenetre)
		return 0;
	visible = etat[0] != 'h';
	switch (nCmdShow) {
	case 0: etat = "hidden"; break;                               /* SW_HIDE */
	case 2: case 6: case 7: case 11: etat = "minimized"; break;   /* SW_SHOWMINIMIZED, SW_MINIMIZE, ... */
	case 3: etat = "maximized"; break;                            /* SW_MAXIMIZE */
	default: etat = "shown"; break;
	}
	printf("user32 stand-in: ShowWindow(%p, %d): the game's window is %s\n", hwnd, nCmdShow, etat);
	fflush(stdout);
	return visible;
}
