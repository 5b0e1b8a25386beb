using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace QuataTia.AVT {
public partial class ImageSeries2D : IDisposable {
  /// <summary>  
  /// Constructor.
  /// </summary>
  unsafe public ImageSeries2D(QuataTia.ImageSeries2D* poImage)
  {
    m_poImageSeries2D = poImage;
    m_listPinnedSlices = null;
  }

  /// <summary>  
  /// Default constructor.
  /// </summary>
  unsafe public ImageSeries2D()
  {
    m_listPinnedSlices = null;
    m_poImageSeries2D = null;
  }

  /// <summary>  
  /// Cleaning method.
  /// </summary>
  private void DisposeOnce()
  {
    DisposeAll();
  }

  /// <summary>  
  /// Method retrieving the image series pixel data type.
  /// </summary>
  /// <returns>
 /// Pixel type in PixelType enum.
 /// </returns>
  unsafe public PixelType GetPixelType()
  {
    if (m_poImageSeries2D != null)
    {
      return (PixelType)QuataTia.ImageSeries2D.GetPixelType(m_poImageSeries2D);
    }
    return PixelType.ptUnknown;
  }
  
  /// <summary>  
  /// Property retrieving the image series width in pixels.
  /// </summary>
 public unsafe uint Width
 {
  get
  {
    if (m_poImageSeries2D != null)
    {
      return QuataTia.ImageSeries2D.GetWidth(m_poImageSeries2D);
    }
    return 0;
  }
 }

 /// <summary>  
 /// Property retrieving the image series height in pixels.
 /// </summary>
   public unsafe uint Height
   {
    get
    {
      if (m_poImageSeries2D != null)
      {
        return QuataTia.ImageSeries2D.GetHeight(m_poImageSeries2D);
      }
      return 0;
    }
  }

   /// <summary>  
   /// Method resetting the given minimum and maximum scalar intensity values
   /// of the image series.
   /// </summary>
   /// <param name="dMinValue">
   /// New minimum intensity value.
   /// </param>
   /// <param name="dMaxValue">
   /// New maximum intensity value.
   /// </param>
   unsafe public void SetMinMaxIntensity(double dMinValue, double dMaxValue)
   {
    if (m_poImageSeries2D != null)
    {
      QuataTia.ImageSeries2D.SetMinMaxIntensity(m_poImageSeries2D, dMinValue, dMaxValue);
    }
   }

  /// <summary>  
  /// Property retrieving the image series minimum scalar intensity value.
  /// </summary>
  unsafe public double MinIntensityValue
    {
    get
    {
      if (m_poImageSeries2D != null)
      {
        return QuataTia.ImageSeries2D.GetMinIntensity(m_poImageSeries2D);
      }
      return 0;
    }
  }

   /// <summary>  
   /// Property retrieving the image series maximum scalar intensity value.
   /// </summary>
   unsafe public double MaxIntensityValue
     {
     get
     {
       if (m_poImageSeries2D != null)
       {
         return QuataTia.ImageSeries2D.GetMaxIntensity(m_poImageSeries2D);
       }
       return 0;
     }
   }

   /// <summary>  
   /// Method retrieving the default window width for the image series.
   /// </summary>
   /// <returns>
  /// Window width.
  /// </returns>
   unsafe public double GetDefaultWindowWidth()
   {
     if (m_poImageSeries2D != null)
     {
       return QuataTia.ImageSeries2D.GetDefaultWindowWidth(m_poImageSeries2D);
     }
     return 0;
   }

   /// <summary>  
   /// Method resetting the default window width for the image series.
   /// </summary>
   /// <param name="dWindowWidth">
   /// New window width.
   /// </param>
   unsafe public void SetDefaultWindowWidth(double dWindowWidth)
   {
     if (m_poImageSeries2D != null)
     {
       QuataTia.ImageSeries2D.SetDefaultWindowWidth(m_poImageSeries2D, dWindowWidth);
     }
   }

   /// <summary>  
   /// Method retrievign the default window center value for the image series.
   /// </summary>
   /// <returns>
   /// Window center.
   /// </returns>
   unsafe public double GetDefaultWindowCenter()
   {
     if (m_poImageSeries2D != null)
     {
       return QuataTia.ImageSeries2D.GetDefaultWindowCenter(m_poImageSeries2D);
     }
     return 0;
   }

   /// <summary>  
   /// Method resetting the default window center value for the image series.
   /// </summary>
   /// <param name="dWindowCenter">
   /// New window center value.
   /// </param>
   unsafe public void SetDefaultWindowCenter(double dWindowCenter)
   {
     if (m_poImageSeries2D != null)
     {
       QuataTia.ImageSeries2D.SetDefaultWindowCenter(m_poImageSeries2D, dWindowCenter);
     }
   }

   /// <summary>  
   /// Method retrieving the rescale slope in DICOM tag (0028,1053).
   /// </summary>
   /// <returns>
   /// Slope value.
   /// </returns>
   unsafe public double GetRescaleSlope()
   {
     if (m_poImageSeries2D != null)
     {
       return QuataTia.ImageSeries2D.GetRescaleSlope(m_poImageSeries2D);
     }
     return 0;
   }

   /// <summary>  
   /// Method resetting the rescale slope in DICOM tag (0028,1053).
   /// </summary>
   /// <param name="dSlope">
   /// New slope value.
   /// </param>
   unsafe public void SetRescaleSlope(double dSlope)
   {
     if (m_poImageSeries2D != null)
     {
       QuataTia.ImageSeries2D.SetRescaleSlope(m_poImageSeries2D, dSlope);
     }
   }

   /// <summary>  
   /// Method retrieving the rescale intercept in DICOM tag (0028,1052).
   /// </summary>
   /// <returns>
   /// Intercept value.
   /// </returns>
   unsafe public double GetRescaleIntercept()
   {
     if (m_poImageSeries2D != null)
     {
       return QuataTia.ImageSeries2D.GetRescaleIntercept(m_poImageSeries2D);
     }
     return 0;
   }

   /// <summary>  
   /// Method resetting the rescale intercept in DICOM tag (0028,1052).
   /// </summary>
   /// <param name="dIntercept">
   /// New intercept value.
   /// </param>
   unsafe public void SetRescaleIntercept(double dIntercept)
   {
     if (m_poImageSeries2D != null)
     {
       QuataTia.ImageSeries2D.SetRescaleIntercept(m_poImageSeries2D, dIntercept);
     }
   }

   /// <summary>  
   /// Method resetting the image position input in physical units based on the isotropic
   /// coordinate system, where one unit equals the radius of a unit sphere.
   /// </summary>
   /// <param name="dX">
   /// Image position along X axis.
   /// </param>
   /// <param name="dY">
   /// Image position along Y axis.
   /// </param>
   /// <param name="dZ">
   /// Image position along Z axis.
   /// </param>
   unsafe public void SetImagePositionPatient(double dX, double dY, double dZ)
   {
     if (m_poImageSeries2D != null)
     {
       QuataTia.ImageSeries2D.SetImagePositionPatient(m_poImageSeries2D, dX, dY, dZ);
     }
   }

   /// <summary>  
   /// Method resetting the direction of the image row and column in physical units
   /// based on the isotropic coordinate system, where one unit equals the radius of
   /// a unit sphere.
   /// </summary>
   /// <param name="dRX">
   /// x-component of DICOM tag (0020,0035) Item 1.
   /// </param>
   /// <param name="dRY">
   /// y-component of DICOM tag (0020,0035) Item 1.
   /// </param>
   /// <param name="dRZ">
   /// z-component of DICOM tag (0020,0035) Item 1.
   /// </param>
   /// <param name="dCX">
   /// x-component of DICOM tag (0020,0035) Item 2.
   /// </param>
   /// <param name="dCY">
   /// y-component of DICOM tag (0020,0035) Item 2.
   /// </param>
   /// <param name="dCZ">
   /// z-component of DICOM tag (0020,0035) Item 2.
   /// </param>
   unsafe public void SetImageOrientationPatient(double dRX, double dRY, double dRZ, double dCX, double dCY, double dCZ)
   {
     if (m_poImageSeries2D != null)
     {
       QuataTia.ImageSeries2D.SetImageOrientationPatient(m_poImageSeries2D, dRX, dRY, dRZ, dCX, dCY, dCZ);
     }
   }

   /// <summary>  
   /// Method retrieving the pixel spacing values in x and y directions in millimeters (mm).
   /// This is derived from the DICOM tag (0028,0030).
   /// </summary>
  unsafe public void GetSpacing(ref double dWidthSpacing, ref double  dHeightSpacing)
   {
     dHeightSpacing = 0;
     dWidthSpacing = 0;

     if (m_poImageSeries2D != null)
     {
       dWidthSpacing = QuataTia.ImageSeries2D.GetWidthSpacingInMM(m_poImageSeries2D);
       dHeightSpacing = QuataTia.ImageSeries2D.GetHeightSpacingInMM(m_poImageSeries2D);
     }
   }

   /// <summary>  
   /// Method resetting the pixel spacing attribute of the 2D image series.
   /// </summary>
   /// <param name="dWidthSpacing">
   /// New width spacing value. This is x value in DICOM tag 0028,0030.
   /// </param>
   /// <param name="dHeightSpacing">
   /// New height spacing value. This is y value in DICOM tag 0028,0030.
   /// </param>
   unsafe public void SetSpacing(double dWidthSpacing, double dHeightSpacing)
   {
     if (m_poImageSeries2D != null)
     {
       QuataTia.ImageSeries2D.SetSpacing(m_poImageSeries2D, dWidthSpacing, dHeightSpacing);
     }
   }

   /// <summary>  
   /// Method retrieving the pixel spacing value in height direction in millimeters (mm).
   /// </summary>
   /// <returns>
   /// Pixel spacing value.
   /// </returns>
unsafe public double GetRowPixelSpacing()
     {
       double dRetVal;
       if (m_poImageSeries2D != null)
       {
         dRetVal =  QuataTia.ImageSeries2D.GetHeightSpacingInMM(m_poImageSeries2D);
       }
       else
       {
         dRetVal = 0;
       }
       return dRetVal;
     }

   /// <summary>  
   /// Method retrieving the pixel spacing value in width direction in millimeters (mm).
   /// </summary>
   /// <returns>
   /// Pixel spacing value.
   /// </returns>
   unsafe public double GetColumnPixelSpacing()
   {
     double dRetVal;
     if (m_poImageSeries2D != null)
     {
       dRetVal = QuataTia.ImageSeries2D.GetWidthSpacingInMM(m_poImageSeries2D);
     }
     else
     {
       dRetVal = 0;
     }
     return dRetVal;
   }

   /// <summary>  
   /// Method retrieving the embedded native ImageSeries2D object.
   /// </summary>
   /// <returns>
   /// Pointer to an ImageSeries2D object.
   /// </returns>
   unsafe public QuataTia.ImageSeries2D* GetImageSeries2D()
   {
     return m_poImageSeries2D;
   }

   /// <summary>  
   /// Property retrieving the number of extra image metadata items of the
   /// current image series.
   /// </summary>
 unsafe public Int32 NumImageMetaDataItems
       {
          get
          {
            if (m_poImageSeries2D != null)
            {
              return QuataTia.ImageSeries2D.GetNumImageMetaDataItems(m_poImageSeries2D);
            }
            return 0;
          }
       }

   /// <summary>  
   /// Method adding a new metadata item to the current image series.
   /// </summary>
   /// <param name="pItem">
   /// A metadata item.
   /// </param>
     public void AddImageMetadataItem(MetadataItem pItem)
     {
       AddImageMetadataItem(pItem.Key, pItem.Value);
     }

     /// <summary>  
     /// Method adding a new metadata item from its key and value.
     /// </summary>
     unsafe public void AddImageMetadataItem(string strKey, string strValue)
     {
       if (m_poImageSeries2D != null)
       {
         IntPtr pKey = Marshal.StringToHGlobalAnsi(strKey);
         IntPtr pValue = Marshal.StringToHGlobalAnsi(strValue);
         QuataTia.ImageSeries2D.AddImageMetadataItem(m_poImageSeries2D, (sbyte*)pKey, (sbyte*)pValue);
         Marshal.FreeHGlobal(pKey);
         Marshal.FreeHGlobal(pValue);
       }
     }

     /// <summary>  
     /// Method releasing the native image.
     /// </summary>
     unsafe private void DisposeAll()
     {
       if (m_poImageSeries2D != null)
       {
         QuataTia.ImageSeries2D.Destroy(m_poImageSeries2D);
         m_poImageSeries2D = null;
       }
     }

     /// <summary>  
     /// Method allowing to take exclusive access to the pixel data of the image series.
     /// These pixels must be unlocked via call to UnlockPixels.
     /// </summary>
     /// <returns>
     /// Pointer to image series pixel data.
     /// </returns>
     unsafe public System.IntPtr  GetPixels()
     {
       return (IntPtr) QuataTia.ImageSeries2D.GetPixels(m_poImageSeries2D);
     }

     /// <summary>  
     /// Method retrieving total number of bytes currently used by the pixel data
     /// of the current image series.
     /// </summary>
     /// <returns>
     /// Total number of bytes.
     /// </returns>
 unsafe public int GetNumBytes()
       {
         return QuataTia.ImageSeries2D.GetNumBytes(m_poImageSeries2D);
       }

 /// <summary>  
 /// Private member pointing to a native ImageSeries2D object.
 /// </summary>
   unsafe private QuataTia.ImageSeries2D* m_poImageSeries2D;
 /// <summary>  
 /// Private member containing a list of PinnedSlice objects owned by the current
 /// image series.
 /// </summary>
 private ArrayList m_listPinnedSlices ;

 /// <summary>  
 /// Cleaning method.
 /// </summary>
 /// <param name="d">
 /// True whenever an explicit call is requested.
 /// </param>
 protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool d)
 {
   if (d)
     // Clean managed and native objects.
     DisposeOnce();
 }

  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }
}

}
