/*
 * Wraps a native preset pointer and exposes its type, name, file path, material count, edge
 * enhancement and lighting through Module1 calls. It also hands out Material wrappers by index. A
 * callback registered in the constructor relays native change flags to PresetChangedEvent. Dispose
 * destroys and deletes the native preset and nulls the pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace QuataTia.AVT
{
    public unsafe class Preset : IDisposable
    {
        #region members \ constructor

        QuataTia.Preset* m_pPreset;

        /// <summary>
        /// PresetCallback.Handler keeps the delegate in a static list, so its function pointer
        /// stays callable from native code.
        /// </summary>
        public Preset(QuataTia.Preset* pPreset)
        {
            this.m_pPreset = pPreset;

            // Hook into preset callback.
            Module1.SetPresetChangedEventHandler(m_pPreset, PresetCallback.Handler(new PresetCallback.Delegate(this.OnPresetChanged)));
        }

        #endregion

        #region public properties
        public PresetType Type
        {
            get
            {
                // The cast keeps the native numeric value, so both enums must agree on their
                // values.
                return (PresetType)Module1.GetPresetType(m_pPreset);
            }
        }

        public string Name
        {
            get
            {
                // Every read copies the native name into a new managed string.
                return new string(Module1.GetPresetName(m_pPreset));
            }

            set
            {
                // The ANSI copy is freed as soon as SetPresetName returns, so native code may use
                // the pointer only during that call. A null name is passed as a null pointer.
                IntPtr pName = Marshal.StringToHGlobalAnsi(value);
                Module1.SetPresetName(m_pPreset, (sbyte*)pName);
                Marshal.FreeHGlobal(pName);
            }
        }

        // the file the preset was loaded from or last saved to, "" if none
        public string FilePath
        {
            get
            {
                return new string(Module1.GetPresetFilePath(m_pPreset));
            }
        }

        public int MaterialCount
        {
            get
            {
                return Module1.GetMaterialCount(m_pPreset);
            }
        }

        public bool EdgeEnhancement
        {
            get
            {
                return Module1.GetEdgeEnhancement(m_pPreset);
            }

            set
            {
                Module1.SetEdgeEnhancement(m_pPreset, value);
            }
        }

        #endregion

        #region public methods

        public Material GetMaterial(int nIdx)
        {
            // A null native result gives null rather than a wrapper. Each non-null result gets a
            // new Material object, so two calls for the same index return different wrappers over
            // one native material.
            if (Module1.GetMaterial(m_pPreset, nIdx) != null)
            {
                return new Material(Module1.GetMaterial(m_pPreset, nIdx));
            }
            else
            {
                return null;
            }
        }

        public int GetCurrentMaterialIndex()
        {
            return Module1.GetCurrentMaterialIndex(m_pPreset);
        }

        public bool SetLightingVector(float fX, float fY, float fZ)
        {
            // The native call's bool result is returned unchanged.
            return Module1.SetLightingVector(m_pPreset, fX, fY, fZ);
        }

        public bool SetLightingCoefficients(float fAmbient, float fDiffuse, float fSpecular, float fSpecularExponent)
        {
            return Module1.SetLightingCoefficients(m_pPreset, fAmbient, fDiffuse, fSpecular,
                                                    fSpecularExponent);
        }

        #endregion

        #region event handlers

        // Event handling/ delegate
        public delegate void PresetChangedEventHandler(UInt32 nFlags);

        public event PresetChangedEventHandler PresetChangedEvent;

        protected void raise_PresetChangedEvent(UInt32 nFlags)
        {
            PresetChangedEventHandler Handler = PresetChangedEvent;
            if (Handler != null)
            {
                Handler(nFlags);
            }
        }

        private void OnPresetChanged(UInt32 nFlags, QuataTia.Preset* pPreset)
        {
            // Reading the event into a local guards against a handler being removed between the
            // null check and the call. The preset pointer from native code is dropped.
            PresetChangedEventHandler handler = PresetChangedEvent;
            if (handler != null)
            {
                handler(nFlags);
            }
        }

        #endregion

        #region Dispose

        private void ReleasePreset()
        {
            if (m_pPreset != null)
            {
                // Nulling the pointer after destroy and delete makes a repeated Dispose do
                // nothing.
                Module1.DestroyPreset(m_pPreset);
                Module1.delete(m_pPreset);
                m_pPreset = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only an explicit Dispose releases the native preset.
            if (disposing)
            {
                // release the native preset
                ReleasePreset();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
