using System;

namespace QuataTia.AVT
{
    /// <summary>
    /// ReportEvents contain information about a rendered event. When a report has events that anyone needs to know about
    /// it will make sure to register the event. This class is simply a container for event information.
    /// </summary>
    public class ReportEventArgs : System.EventArgs
    {
        #region Properties

        /// <summary>
        /// Gets or sets the event type.
        /// </summary>
        public ReportEventType eType
        {
            get { return m_eType;}
            set { m_eType = value;}
        }

        private ReportEventType m_eType;

        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        public Int32 nIndex
        {
            get { return m_index; }
            set { m_index = value; }
        }

        private Int32 m_index;
        #endregion
    }
}
