/*
 * Exposes the vessels of a native vessel manager held in m_this. Counts and selection go straight
 * to native calls, and each vessel pointer that is found is wrapped in a new Vessel, or null when
 * the native side returns none. Listeners hear of changes through OnVesselsChanged, which the
 * native manager calls after each change.
 */
using System;
using System.Runtime.InteropServices;

namespace QuataTia.AVT
{
    public class VesselManager : IDisposable
    {
        public delegate void VesselsChangedEventHandler();
        public event VesselsChangedEventHandler VesselsChangedEvent;
        public unsafe VesselManager(QuataTia.VesselManager* pManager)
        {
            m_this = pManager;
            // The native manager calls OnVesselsChanged after each marking change. The handle
            // keeps this wrapper, and so its listeners, alive while the callback is registered.
            m_Callback = new CallbackHolder.Delegate(OnVesselsChanged);
            m_hCallback = GCHandle.Alloc(m_Callback);
            m_pCallback = Marshal.GetFunctionPointerForDelegate(m_Callback);
            NativeMethods.VesselAddCallback(m_this, m_pCallback);
        }
        private void Dealloc()
        {
            unsafe
            {
                if (m_hCallback.IsAllocated)
                {
                    NativeMethods.VesselRemoveCallback(m_this, m_pCallback);
                    m_hCallback.Free();
                }
            }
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
        public void RenameVessel(int nIndex, string strName)
        {
            unsafe
            {
                // The index is passed unchecked like GetVessel's; an unknown index renames nothing.
                IntPtr pName = Marshal.StringToHGlobalAnsi(strName);
                NativeMethods.VesselRename(m_this, unchecked((uint)nIndex), (sbyte*)pName.ToPointer());
                Marshal.FreeHGlobal(pName);
            }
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
        private CallbackHolder.Delegate m_Callback;
        private GCHandle m_hCallback;
        private IntPtr m_pCallback;
    }
}
