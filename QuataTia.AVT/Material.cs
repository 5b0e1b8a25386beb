/*
 * Wraps a native material pointer, exposing its name, visibility and nodes through calls into
 * Module1, and passes native change notifications on to managed subscribers. The constructor
 * registers OnMaterialChanged as the native callback, which raises MaterialChangedEvent with the
 * flags it receives. Dispose clears that callback, then destroys and deletes the native material
 * and nulls the pointer, so later Dispose calls do nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace QuataTia.AVT
{
    public unsafe class Material : IDisposable
    {
        #region members \ constructor
        QuataTia.Material* m_pMaterial;
        /// <summary>
        /// Dispose destroys and deletes this pointer, so ownership of the native material passes to
        /// this wrapper.
        /// </summary>
        public Material(QuataTia.Material* pMaterial)
        {
            this.m_pMaterial = pMaterial;

            //hook into material changed events
            //call the native dll
            Module1.SetMaterialChangedEventHandler(m_pMaterial, MaterialCallback.Handler(new MaterialCallback.Delegate(this.OnMaterialChanged)));
        }

        #endregion

        #region public properties

        public string Name
        {
            get
            {
                return new string(Module1.GetMaterialName(m_pMaterial));
            }
            set
            {
                // The string is copied into unmanaged ANSI memory for the native call and freed as
                // soon as the call returns.
                IntPtr pName = Marshal.StringToHGlobalAnsi(value);
                Module1.SetMaterialName(m_pMaterial, (sbyte*)pName);
                Marshal.FreeHGlobal(pName);
            }
        }

        public bool Visible
        {
            get
            {
                return Module1.GetVisible(m_pMaterial);
            }
            set
            {
                Module1.SetVisible(m_pMaterial, value);
            }
        }

        public int NodeCount
        {
            get
            {
                return Module1.GetNodeCount(m_pMaterial);
            }
        }

        /// <summary>
        /// Unlike GetCurrentNode, there is no null check here: a wrapper is built around whatever
        /// pointer the native call returns.
        /// </summary>
        public MaterialNode GetNode(int nIdx)
        {
            return new MaterialNode(Module1.GetMaterialNode(m_pMaterial, nIdx));
        }

        public MaterialNode GetCurrentNode()
        {
            QuataTia.MaterialNode* pMatNode = Module1.GetCurrentNode(m_pMaterial);
            // A null native node yields null rather than a wrapper around a null pointer.
            if (pMatNode != null)
            {
                return new MaterialNode(pMatNode);
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region event handlers
        public delegate void MaterialChangedEventHandler(uint nFlags);

        public event MaterialChangedEventHandler MaterialChangedEvent;

        protected void raise_MaterialChangedEvent(UInt32 nFlags)
        {
            MaterialChangedEventHandler Handler = MaterialChangedEvent;
            if (Handler != null)
            {
                Handler(nFlags);
            }
        }

        /// <summary>
        /// pMaterial is ignored and the flags go to subscribers unchanged. Copying the event to a
        /// local first keeps a concurrent unsubscribe from nulling it between the check and the
        /// call.
        /// </summary>
        private void OnMaterialChanged(UInt32 nFlags, QuataTia.Material* pMaterial)
        {
            MaterialChangedEventHandler handler = MaterialChangedEvent;
            if (handler != null)
            {
                handler(nFlags);
            }
        }
        #endregion

        #region Dispose

        private void ReleaseMaterial()
        {
            //call the native delete
            if (m_pMaterial != null)
            {
                // The callback is unhooked while the native object is still alive, before
                // DestroyMaterial and delete release it.
                Module1.ClearMaterialChangedEventHandler(m_pMaterial);
                Module1.DestroyMaterial(m_pMaterial);
                Module1.delete(m_pMaterial);
                m_pMaterial = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // When disposing is false, nothing is released.
            if (disposing)
            {
                // release the native material
                ReleaseMaterial();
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
