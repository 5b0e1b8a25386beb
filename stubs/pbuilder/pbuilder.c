/*
 * Stand-in for the host application's export PBActivateInGrid (pbuilder.exe). The CalciumScoring
 * assembly's dllmap (QuataTiaAVTCalciumScoring.dll.config) maps "pbuilder.exe" to this library,
 * which Mono loads from beside that assembly. It only reports the call on stderr.
 *
 * Build: gcc -shared -fPIC -o libpbuilder.so pbuilder.c
 */
#include <stdio.h>

void PBActivateInGrid(void *hWnd)
{
    fprintf(stderr, "PBActivateInGrid(%p)\n", hWnd);
}
