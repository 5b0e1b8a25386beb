/*
 * Exposes the vessels of a native vessel manager held in m_this. Counts and selection go straight
 * to native calls, and each vessel pointer that is found is wrapped in a new Vessel, or null when
 * the native side returns none. Listeners hear of changes only when a caller invokes
 * OnVesselsChanged.
 */
using System;
using System.Runtime.InteropServices;

namespace QuataTia.AVT
{
    public class VesselManager : IDisposable
    {
        public delegate void VesselsChangedEventHandler();
        public event VesselsChangedEventHandler VesselsChangedEvent;
        private void Dealloc()
        {
        }
        public int VesselCount
        {
            // The native count is cast unchecked, so a value above int.MaxValue would come back
            // negative.
            get { unsafe { return unchecked((int)NativeMethods.VesselGetCount(m_this)); } }
        }
        public int SelectedIndex
        {
            set { unsafe { NativeMethods.VesselSetSelectedIndex(m_this, value); } }
        }
        public Vessel SelectedVessel
        {
            get
            {
                Vessel vessel = null;
                unsafe
                {
                    // Returns null when no vessel is selected, and each call builds a new wrapper.
                    QuataTia.Vessel* pVessel = NativeMethods.VesselGetSelectedVesselAddress(m_this);
                    if (pVessel != null)
                        vessel = new Vessel(pVessel);
                }
                return vessel;
            }
        }
        public Vessel GetVessel(int nIndex)
        {
            Vessel vessel = null;
            unsafe
            {
                // A negative index is reinterpreted unchecked, so -1 reaches the native side as
                // 4294967295.
                QuataTia.Vessel* pVessel = NativeMethods.VesselGetAddressByIndex(m_this, unchecked((uint)nIndex));
                if (pVessel != null)
                    vessel = new Vessel(pVessel);
            }
            return vessel;
        }
        public void OnVesselsChanged()
        {
            // The delegate is copied first, so a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            VesselsChangedEventHandler handler = VesselsChangedEvent;
            if (handler != null)
                handler();
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]
			bool bDisposing)
        {
            if (bDisposing)
                Dealloc();
        }
        public void Dispose()
        {
            unsafe
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        private unsafe QuataTia.VesselManager* m_this;
    }
}
