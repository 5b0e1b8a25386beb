using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace QuataTia.AVT {
public partial class ImageSeries3D : IDisposable {
  /// <summary>  
  /// Constructor.
  /// </summary>
  unsafe public ImageSeries3D(QuataTia.ImageSeries3D* poVolume)
  {
    m_poImageSeries3D = poVolume;
    m_listPinnedSlices = null;
  }

  /// <summary>  
  /// Default constructor.
  /// </summary>
  unsafe public ImageSeries3D()
  {
    m_poImageSeries3D = null;
    m_listPinnedSlices = null;
  }

  /// <summary>  
  /// Cleaning method.
  /// </summary>
  private void DisposeOnce()
  {
    DisposeAll();
  }

  /// <summary>  
  /// Method retrieving the pixel format for the current image series.
  /// </summary>
  /// <returns>
 /// Pixel data type in PixelType enum.
 /// </returns>
  unsafe public  PixelType GetPixelType()
  {
    if (m_poImageSeries3D != null)
    {
      return (PixelType)QuataTia.ImageSeries3D.GetPixelType(m_poImageSeries3D);
    }
    return PixelType.ptUnknown;
  }

  /// <summary>  
  /// Property reporting the width in pixels of one 2D slice in this image
  /// series.
  /// This property is for 3D series only.
  /// For 2D series, use ImageSeries2D.
  /// </summary>
  unsafe public uint Width
  {
    get
    {
      if (m_poImageSeries3D != null)
      {
        return QuataTia.ImageSeries3D.GetWidth(m_poImageSeries3D);
      }
      return 0;
    }
  }

  /// <summary>  
  /// Property reporting the height in pixels of one 2D slice in this image
  /// series.
  /// This property is for 3D series only.
  /// For 2D series, use ImageSeries2D.
  /// </summary>
  unsafe public uint Height
  {
    get
    {
      if (m_poImageSeries3D != null)
      {
        return QuataTia.ImageSeries3D.GetHeight(m_poImageSeries3D);
      }
      return 0;
    }
  }

  /// <summary>  
  /// Property reporting the number 2D slices in this image
  /// series.
  /// This property is for 3D series only.
  /// For 2D series, use ImageSeries2D.
  /// </summary>
  unsafe public uint Depth
  {
    get
    {
      if (m_poImageSeries3D != null)
      {
        return QuataTia.ImageSeries3D.GetNumSlices(m_poImageSeries3D);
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
    if (m_poImageSeries3D != null)
    {
      QuataTia.ImageSeries3D.SetMinMaxIntensity(m_poImageSeries3D, dMinValue, dMaxValue);
    }
   }

  /// <summary>  
  /// Property retrieving the image series minimum scalar intensity value.
  /// </summary>
  unsafe public double MinIntensityValue
    {
    get
    {
      if (m_poImageSeries3D != null)
      {
        return QuataTia.ImageSeries3D.GetMinIntensity(m_poImageSeries3D);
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
       if (m_poImageSeries3D != null)
       {
         return QuataTia.ImageSeries3D.GetMaxIntensity(m_poImageSeries3D);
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
     if (m_poImageSeries3D != null)
     {
       return QuataTia.ImageSeries3D.GetDefaultWindowWidth(m_poImageSeries3D);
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
     if (m_poImageSeries3D != null)
     {
       QuataTia.ImageSeries3D.SetDefaultWindowWidth(m_poImageSeries3D, dWindowWidth);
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
     if (m_poImageSeries3D != null)
     {
       return QuataTia.ImageSeries3D.GetDefaultWindowCenter(m_poImageSeries3D);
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
     if (m_poImageSeries3D != null)
     {
       QuataTia.ImageSeries3D.SetDefaultWindowCenter(m_poImageSeries3D, dWindowCenter);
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
     if (m_poImageSeries3D != null)
     {
       return QuataTia.ImageSeries3D.GetRescaleSlope(m_poImageSeries3D);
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
     if (m_poImageSeries3D != null)
     {
       QuataTia.ImageSeries3D.SetRescaleSlope(m_poImageSeries3D, dSlope);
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
     if (m_poImageSeries3D != null)
     {
       return QuataTia.ImageSeries3D.GetRescaleIntercept(m_poImageSeries3D);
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
     if (m_poImageSeries3D != null)
     {
       QuataTia.ImageSeries3D.SetRescaleIntercept(m_poImageSeries3D, dIntercept);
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
     if (m_poImageSeries3D != null)
     {
       QuataTia.ImageSeries3D.SetImagePositionPatient(m_poImageSeries3D, dX, dY, dZ);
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
     if (m_poImageSeries3D != null)
     {
       QuataTia.ImageSeries3D.SetImageOrientationPatient(m_poImageSeries3D, dRX, dRY, dRZ, dCX, dCY, dCZ);
     }
   }

   /// <summary>  
   /// Method retrieving the pixel spacing values in x and y directions in millimeters (mm).
   /// This is derived from the DICOM tag (0028,0030).
   /// </summary>
   unsafe public void GetSpacing(ref double dWidthSpacing, ref double dHeightSpacing, ref double  dSliceThickness)
   {
     dSliceThickness = 0;
     dHeightSpacing = 0;
     dWidthSpacing = 0;

     if (m_poImageSeries3D != null)
     {
      dWidthSpacing = QuataTia.ImageSeries3D.GetWidthSpacingInMM(m_poImageSeries3D);
      dHeightSpacing = QuataTia.ImageSeries3D.GetHeightSpacingInMM(m_poImageSeries3D);
      dSliceThickness = QuataTia.ImageSeries3D.GetSliceSpacingInMM(m_poImageSeries3D);
     }
   }

  /// <summary>  
  /// Method resetting the pixel spacing attribute of the 3D image series.
  /// </summary>
  /// <param name="dWidthSpacing">
  /// New width spacing value. This is x value in DICOM tag 0028,0030.
  /// </param>
  /// <param name="dHeightSpacing">
  /// New height spacing value. This is y value in DICOM tag 0028,0030.
  /// </param>
  /// <param name="dSliceSpacing">
  /// New slice spacing value. This is thickness in DICOM tag 0018,0050.
  /// </param>
   unsafe public void SetSpacing(double dWidthSpacing, double dHeightSpacing, double dSliceSpacing)
   {
     if (m_poImageSeries3D != null)
     {
       QuataTia.ImageSeries3D.SetSpacing(m_poImageSeries3D, dWidthSpacing, dHeightSpacing, dSliceSpacing);
     }
   }

  /// <summary>  
  /// Method retrieving pixel spacing value along the row (or height) direction in millimeters (mm).
  /// </summary>
  /// <returns>
  /// Row pixel spacing value in mm.
  /// </returns>
  unsafe public double GetRowPixelSpacing()
     {
       double dRetVal;
       if (m_poImageSeries3D != null)
       {
         dRetVal = QuataTia.ImageSeries3D.GetHeightSpacingInMM(m_poImageSeries3D);
       }
       else
       {
         dRetVal = 0;
       }
       return dRetVal;
     }

  /// <summary>  
  /// Method retrieving pixel spacing value along the column (or width) direction in millimeters (mm).
  /// </summary>
  /// <returns>
  /// Column pixel spacing value in mm.
  /// </returns>
   unsafe public double GetColumnPixelSpacing()
   {
     double dRetVal;
     if (m_poImageSeries3D != null)
     {
       dRetVal = QuataTia.ImageSeries3D.GetWidthSpacingInMM(m_poImageSeries3D);
     }
     else
     {
       dRetVal = 0;
     }
     return dRetVal;
   }

  /// <summary>  
  /// Method retrieving pixel spacing value along the depth (or slice) direction in millimeters (mm).
  /// </summary>
  /// <returns>
  /// Slice pixel spacing value in mm.
  /// </returns>
   unsafe public double GetSlicePixelSpacing()
   {
     double dRetVal;
     if (m_poImageSeries3D != null)
     {
       dRetVal = QuataTia.ImageSeries3D.GetSliceSpacingInMM(m_poImageSeries3D);
     }
     else
     {
       dRetVal = 0;
     }
     return dRetVal;
   }

  /// <summary>  
  /// Method retrieving the embedded native ImageSeries3D object.
  /// </summary>
  /// <returns>
  /// Pointer to an ImageSeries3D object.
  /// </returns>
  unsafe public QuataTia.ImageSeries3D* GetImageSeries3D()
   {
     return m_poImageSeries3D;
   }

  /// <summary>  
  /// Property retrieving the number of image metadata items of the current
  /// image series.
  /// </summary>
  unsafe public Int32 NumVolumeMetaDataItems
       {
          get
          {
            if (m_poImageSeries3D != null)
            {
              return QuataTia.ImageSeries3D.GetNumVolumeMetaDataItems(m_poImageSeries3D);
            }
            return 0;
          }
       }

  /// <summary>  
  /// Method adding a volumetric metada item.
  /// </summary>
  /// <param name="pItem">
  /// A metadata item.
  ///</param>
     public void AddVolumeMetadataItem(MetadataItem pItem)
     {
       AddVolumeMetadataItem(pItem.Key, pItem.Value);
     }

  /// <summary>  
  /// Method adding a volumetric metadata item from its key and value.
  /// </summary>
  unsafe public void AddVolumeMetadataItem(string strKey, string strValue)
  {
    if (m_poImageSeries3D != null)
    {
      IntPtr pKey = Marshal.StringToHGlobalAnsi(strKey);
      IntPtr pValue = Marshal.StringToHGlobalAnsi(strValue);
      QuataTia.ImageSeries3D.AddVolumeMetadataItem(m_poImageSeries3D, (sbyte*)pKey, (sbyte*)pValue);
      Marshal.FreeHGlobal(pKey);
      Marshal.FreeHGlobal(pValue);
    }
  }

  /// <summary>  
  /// Method retrieving a volumetric metadata item.
  /// </summary>
  /// <param name="nIdx">
  /// Item index, 0 to NumVolumeMetaDataItems - 1.
  /// </param>
  /// <returns>
  /// The item, or null past the end.
  /// </returns>
  unsafe public MetadataItem GetVolumeMetadataItem(Int32 nIdx)
  {
    MetadataItem pItem = null;
    if (m_poImageSeries3D != null)
    {
      NativeString oKey = new NativeString();
      NativeString oValue = new NativeString();
      if (QuataTia.ImageSeries3D.GetVolumeMetadataItem(m_poImageSeries3D, nIdx, &oKey, &oValue))
      {
        pItem = new MetadataItem(new string(oKey.p), new string(oValue.p));
      }
      Marshal.FreeHGlobal((IntPtr)oKey.p);
      Marshal.FreeHGlobal((IntPtr)oValue.p);
    }
    return pItem;
  }

  /// <summary>  
  /// Method retrieving the number of 2D slice metadata of the current image series.
  /// </summary>
  /// <param name="nSliceId">
  /// Slice ID.
  ///</param>
  /// <returns>
  /// The number of 2D slice metadata items in total.
  /// </returns>
  unsafe public Int32 GetNumSliceMetaDataItems(Int32 nSliceId)
         {
           if (m_poImageSeries3D != null)
           {
             return QuataTia.ImageSeries3D.GetNumSliceMetaDataItems(m_poImageSeries3D, nSliceId);
           }
           return 0;
         }


    /// <summary>  
    /// Method adding a 2D slice metadata item.
    /// </summary>
    /// <param name="nSliceId">
    /// Slice ID.
    /// </param>
    /// <param name="pItem">
    /// A metadata item.
    /// </param>
  public void AddSliceMetadataItem(Int32 nSliceId, MetadataItem pItem)
  {
    AddSliceMetadataItem(nSliceId, pItem.Key, pItem.Value);
  }

  /// <summary>  
  /// Method adding a 2D slice metadata item from its key and value.
  /// </summary>
  unsafe public void AddSliceMetadataItem(Int32 nSliceId, string strKey, string strValue)
  {
    if (m_poImageSeries3D != null)
    {
      IntPtr pKey = Marshal.StringToHGlobalAnsi(strKey);
      IntPtr pValue = Marshal.StringToHGlobalAnsi(strValue);
      QuataTia.ImageSeries3D.AddSliceMetadataItem(m_poImageSeries3D, nSliceId, (sbyte*)pKey, (sbyte*)pValue);
      Marshal.FreeHGlobal(pKey);
      Marshal.FreeHGlobal(pValue);
    }
  }

  /// <summary>  
  /// Method releasing the native image series.
  /// </summary>
  unsafe private void DisposeAll()
  {
    if (m_poImageSeries3D != null)
    {
      QuataTia.ImageSeries3D.Destroy(m_poImageSeries3D);
      m_poImageSeries3D = null;
    }
  }

    /// <summary>  
    /// Private member pointing to a native ImageSeries3D object.
    /// </summary>
  unsafe private QuataTia.ImageSeries3D* m_poImageSeries3D;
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
