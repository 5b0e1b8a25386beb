/*
 * Wraps a native material node pointer so its position, colour and interpolator can be read and
 * written through Module1 calls. The constructor registers a callback that relays native change
 * flags to NodeChangedEvent. Dispose unhooks that callback and then destroys and deletes the node.
 */
using System;

namespace QuataTia.AVT
{
    public unsafe class MaterialNode : IDisposable
    {
        #region members \ constructor
        QuataTia.MaterialNode* m_pNode;

        /// <summary>
        /// MaterialNodeCallback.Handler keeps the delegate in a static list, so native code can
        /// keep calling OnNodeChanged after the constructor returns.
        /// </summary>
        public MaterialNode(QuataTia.MaterialNode* pNode)
        {
            this.m_pNode = pNode;

            //hook into node changed events
            //call the native dll
            Module1.SetNodeChangedEventHandler(m_pNode, MaterialNodeCallback.Handler(new MaterialNodeCallback.Delegate(this.OnNodeChanged)));
        }
        #endregion

        #region public properties
        public float Position
        {
            get
            {
                return Module1.Position(m_pNode);
            }
            set
            {
                Module1.SetPosition(m_pNode, value);
            }
        }

        public System.Drawing.Color Color
        {
            get
            {
                float fRed, fGreen, fBlue, fAlpha;
                Module1.GetColor(m_pNode, &fRed, &fGreen, &fBlue, &fAlpha);
                // Native channels are floats in 0..1, and FromArgb takes alpha first. Math.Round
                // rounds halves to even, so 0.5 becomes 127.5 and then 128. A component outside
                // 0..1 gives a value outside 0..255, which FromArgb rejects with an exception.
                return System.Drawing.Color.FromArgb((int)Math.Round(fAlpha * 255d), (int)Math.Round(fRed * 255d), (int)Math.Round(fGreen * 255d), (int)Math.Round(fBlue * 255d));
            }
            set
            {
                // Each byte maps back to 0..1; for example, 128 becomes about 0.502.
                Module1.SetColor(m_pNode, (float)(value.R / 255d), (float)(value.G / 255d), (float)(value.B / 255d), (float)(value.A / 255d));
            }
        }

        public NodeInterpolatorType InterpolatorType
        {
            get
            {
                // Both casts keep the numeric value, so the managed and native interpolator enums
                // must use the same values.
                return (NodeInterpolatorType)Module1.InterpolatorType(m_pNode);
            }
            set
            {
                Module1.SetInterpolatorType(m_pNode, (PresetConstants.NodeInterpolator.NodeInterpolator)value);
            }
        }

        public double InterpolatorStrength
        {
            get
            {
                return Module1.InterpolatorStrength(m_pNode);
            }
            set
            {
                Module1.SetInterpolatorStrength(m_pNode, value);
            }
        }
        #endregion

        #region event handlers
        public delegate void NodeChangedEventHandler(uint nFlags);

        public event NodeChangedEventHandler NodeChangedEvent;

        protected void raise_NodeChangedEvent(UInt32 nFlags)
        {
            NodeChangedEventHandler Handler = NodeChangedEvent;
            if (Handler != null)
            {
                Handler(nFlags);
            }
        }

        private void OnNodeChanged(UInt32 nFlags, QuataTia.MaterialNode* pNode)
        {
            // The event is copied to a local, so a handler removed between the check and the call
            // cannot leave a null delegate. The native node pointer is not passed on.
            NodeChangedEventHandler handler = NodeChangedEvent;
            if (handler != null)
            {
                handler(nFlags);
            }
        }
        #endregion

        #region Dispose
        private void ReleaseNode()
        {
            //call the native delete
            if (m_pNode != null)
            {
                // The callback is cleared before the node is destroyed, so native code cannot call
                // into a half-released node. Nulling the pointer makes a second Dispose do
                // nothing.
                Module1.ClearNodeChangedEventHandler(m_pNode);
                Module1.DestroyMaterialNode(m_pNode);
                Module1.delete(m_pNode);
                m_pNode = null;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path releases the native node.
            if (disposing)
            {
                // release the native node
                ReleaseNode();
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
