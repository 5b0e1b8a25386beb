/*
 * Converts values for native interop: copies a .NET string into a native string through a
 * temporary ANSI buffer, and maps color channels between 0–255 bytes and 0–1 floats.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;

namespace QuataTia.AVT {
public class Utils {
  unsafe public static void MarshalNetToStdString(string s, NativeString* os)
  {
    IntPtr pNetCoreStr =  System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(s);
    sbyte* pNetStr= (sbyte*) pNetCoreStr.ToPointer();
    NativeString.Assign(os, pNetStr);
    // The buffer is freed right after Assign, so os must not keep pointing into it.
    System.Runtime.InteropServices.Marshal.FreeHGlobal(pNetCoreStr);
  }

  public static float ToColor(byte nColor)
  {
    return (float)nColor / 255;
  }

  public static Color ToColor(float fRed, float fGreen, float fBlue)
  {
    // Casts truncate, so 0.5 gives 127, not 128.
    return Color.FromArgb((int)(fRed * 255.0),
                          (int)(fGreen * 255.0),
                          (int)(fBlue * 255.0));
  }
}

}
