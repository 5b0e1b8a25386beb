/*
 * Carries one captured image for a report with its name, slice, capture number and capture source;
 * each property only reads or writes its backing field, with no checks.
 */
using System;
using System.Drawing;

namespace QuataTia.AVT
{
    public class ReportImageCapture
    {
        public Image Image
        {
            get { return m_Image;  }
            set { m_Image = value; }
        }
        /// <summary>
        /// Stays null until a caller assigns an image, so readers must allow for null.
        /// </summary>
        private Image m_Image = null;

        public String Name 
        {
            get { return m_Name;  }
            set { m_Name = value; }
        }
        private String m_Name;

        public Int32 SliceIndex
        {
            get { return m_nSliceIndex;  }
            set { m_nSliceIndex = value; }
        }
        private Int32 m_nSliceIndex = 0;

        public Int32 CaptureIndex
        {
            get { return m_nCaptureIndex;  }
            set { m_nCaptureIndex = value; }
        }
        private Int32 m_nCaptureIndex = 0;

        public ImageCaptureType Series
        {
            get { return m_eType;  }
            set { m_eType = value; }
        }
        /// <summary>
        /// Starts as None until a caller marks the capture as manual or automatic.
        /// </summary>
        private ImageCaptureType m_eType = ImageCaptureType.None;
    }
}
