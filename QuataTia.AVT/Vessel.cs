/*
 * Gives managed access to one native vessel held in m_this. Setting Color sends its channels to
 * the native side, and the Agatston score and volume are read fresh from native calls on each get.
 */
using System;
using System.Drawing;

namespace QuataTia.AVT
{
    public class Vessel : IDisposable
    {
        public unsafe Vessel(QuataTia.Vessel* pVessel)
        {
            m_this = pVessel;
        }
        public string Name
        {
            get { unsafe { return new string(NativeMethods.VesselGetName(m_this)); } }
            set
            {
                unsafe
                {
                    // The name goes into a temporary ANSI buffer that is freed right after the
                    // native call.
                    IntPtr pName = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(value);
                    NativeMethods.VesselSetName(m_this, (sbyte*)pName.ToPointer());
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pName);
                }
            }
        }
        public Color Color
        {
            get
            {
                unsafe
                {
                    // The native 0–1 channels are scaled back to 0–255 and rounded, so a colour
                    // that was set comes back unchanged.
                    float fRed, fGreen, fBlue, fAlpha;
                    NativeMethods.VesselGetColor(m_this, &fRed, &fGreen, &fBlue, &fAlpha);
                    return Color.FromArgb((int)(fAlpha * 255.0 + 0.5), (int)(fRed * 255.0 + 0.5),
                        (int)(fGreen * 255.0 + 0.5), (int)(fBlue * 255.0 + 0.5));
                }
            }
            set
            {
                unsafe
                {
                    // Each channel is scaled from 0–255 to 0–1, so R = 128 becomes 128 / 255 ≈
                    // 0.502; alpha is sent as well.
                    NativeMethods.VesselSetColor(m_this,
                        (float)(value.R / 255.0),
                        (float)(value.G / 255.0),
                        (float)(value.B / 255.0),
                        (float)(value.A / 255.0));
                }
            }
        }
        public float AgatstonScore
        {
            get { unsafe { return NativeMethods.VesselGetAgatstonScore(m_this); } }
        }
        public float Volume
        {
            get { unsafe { return NativeMethods.VesselGetVolume(m_this); } }
        }
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			bool bDisposing)
        {
        }
        public void Dispose()
        {
            unsafe
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        private unsafe QuataTia.Vessel* m_this;
    }
}
