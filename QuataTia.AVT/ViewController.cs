using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using Microsoft.VisualC;
using System.Runtime.CompilerServices;

namespace QuataTia.AVT {
/// ***********************************************************************
///
/// These classes are a super set of the 2D and 3D IEController in C++.
/// Also a generic controller for nested view controllers
/// </summary>
/// ***********************************************************************
public abstract partial class ViewController : IDisposable
{
  /// <summary>  
  /// Default constructor.
  /// </summary>
  public ViewController()
  {
  }

  /// <summary>  
  /// Reset the tool state of the current controller.
  /// </summary>
  unsafe public void ResetToolState()
    {
    // We cannot call the reset tool state method inside the constructor.
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.ResetToolState(m_pCoreController);
    }
    }
  
  /// <summary>  
  /// Set the next annotation tool.
  /// </summary>
  /// <param name="nType">
  /// Annotation type in AnnotationType emnum.
  /// </param>
  unsafe public void SetAnnotationType(AnnotationType nType)
  {
    if (m_pCoreController != null)
    {
      QuataTia.AnnotationToolManager.SetAnnotationType(QuataTia.ViewController.GetAnnotationToolManager(m_pCoreController), 
      (AnnotationConstants.AnnotationType.AnnotationType)nType);
    }
  }

  /// <summary>  
  /// Set the annotation style which should be applied on the next annotation
  /// description.
  /// </summary>
  /// <param name="oStyle">
  /// An AnnotaionStyle object.
  /// </param>
  unsafe public void SetPointMeasurementStyle(AnnotationStyle* oStyle)
   {
    if (m_pCoreController != null)
    {
        QuataTia.ViewController.SetPointMeasurementStyle(m_pCoreController, 
                                                             oStyle);
    }
   }

  /// <summary>  
  /// Set the annotation style which should be applied on the next annotation
  /// description.
  /// </summary>
  /// <param name="oStyle">
  /// An AnnotaionStyle object.
  /// </param>
  unsafe public void SetLinearMeasurementStyle(AnnotationStyle* oStyle)
    {
      if (m_pCoreController != null)
    {
        QuataTia.ViewController.SetLinearMeasurementStyle(m_pCoreController, 
                                                             oStyle);
    }
    }

  /// <summary>  
  /// Set the annotation style which should be applied on the next annotation
  /// description.
  /// </summary>
  /// <param name="oStyle">
  /// An AnnotaionStyle object.
  /// </param>
  unsafe public void SetLinearMeasurement3DStyle(AnnotationStyle* oStyle)
    {
      if (m_pCoreController != null)
    {
        QuataTia.ViewController.SetLinearMeasurement3DStyle(m_pCoreController, 
                                                             oStyle);
    }
    }

  /// <summary>  
  /// Set the annotation style which should be applied on the next annotation
  /// description.
  /// </summary>
  /// <param name="oStyle">
  /// An AnnotaionStyle object.
  /// </param>
   unsafe public void SetLineAnnotationStyle(AnnotationStyle* oStyle)
   {
     if (m_pCoreController != null)
     {
       QuataTia.ViewController.SetLineAnnotationStyle(m_pCoreController, 
                                                          oStyle);
     }
   }

  /// <summary>  
  /// Set the annotation style which should be applied on the next annotation
  /// description.
  /// </summary>
  /// <param name="oStyle">
  /// An AnnotaionStyle object.
  /// </param>
   unsafe public void SetROIMeasurementStyle(AnnotationStyle* oStyle)
   {
    if (m_pCoreController != null)
    {
        QuataTia.ViewController.SetROIMeasurementStyle(m_pCoreController, 
                                                             oStyle);
    }
   }

  /// <summary>  
  /// Set the annotation style which should be applied on the next annotation
  /// description.
  /// </summary>
  /// <param name="oStyle">
  /// An AnnotaionStyle object.
  /// </param>
   unsafe public void SetTextAnnotationStyle(AnnotationStyle* oStyle)
   {
     if (m_pCoreController != null)
     {
       QuataTia.ViewController.SetTextAnnotationStyle(m_pCoreController, 
                                                          oStyle);
     }
   }

  /// <summary>  
  /// Set the annotation style which should be applied on the next annotation
  /// description.
  /// </summary>
  /// <param name="oStyle">
  /// An AnnotaionStyle object.
  /// </param>
   unsafe public void SetFreehandAnnotationStyle(AnnotationStyle* oStyle)
   {
    if (m_pCoreController != null)
    {
        QuataTia.ViewController.SetFreehandAnnotationStyle(m_pCoreController, 
                                                             oStyle);
    }
   }

  /// <summary>  
  /// Set the annotation style which should be applied on the next annotation
  /// description.
  /// </summary>
  /// <param name="oStyle">
  /// An AnnotaionStyle object.
  /// </param>
  unsafe public void SetPointAnnotationStyle(AnnotationStyle* oStyle)
     {
     if (m_pCoreController != null)
    {
        QuataTia.ViewController.SetPointAnnotationStyle(m_pCoreController, 
                                                             oStyle);
    }
     }

  /// <summary>  
  /// Set the unit of measurement for linear measurement.
  /// </summary>
  /// <param name="eUom">
  /// An UnitOfMeasure enum.
  /// </param>
   unsafe public void SetLinearUnitOfMeasure(UnitOfMeasure eUom)
     {
    if (m_pCoreController != null)
    {
        QuataTia.ViewController.SetLinearUnitOfMeasure(m_pCoreController, 
                                                             (MeasurementConstants.UnitOfMeasure.UnitOfMeasure)eUom);
    }

     }

  /// <summary>  
  /// Set the unit of measurement for ROI measurement.
  /// </summary>
  /// <param name="eUom">
  /// An UnitOfMeasure enum.
  /// </param>
   unsafe public void SetROIUnitOfMeasure(UnitOfMeasure eUom)
     {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.SetROIUnitOfMeasure(m_pCoreController, (MeasurementConstants.UnitOfMeasure.UnitOfMeasure)eUom);
    }
   }

    /// ***********************************************************************
  ///
  ///Deletegate to handler the point measurement changed event.
  /// </summary>
  /// ***********************************************************************
   unsafe public delegate void PointMeasureChangedEventHandler ( 
      AnnotationStyle *pStyle, 
      float fX, 
      float fY, 
      float fValue ) ;

     private PointMeasureChangedEventHandler m_PointMeasureChangedEvent;
  /// <summary>  
  /// Event attached to PointMeasureChangedEventHandler.
  /// </summary>
    public event PointMeasureChangedEventHandler PointMeasureChangedEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_PointMeasureChangedEvent = (PointMeasureChangedEventHandler)System.Delegate.Combine(m_PointMeasureChangedEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_PointMeasureChangedEvent = (PointMeasureChangedEventHandler) System.Delegate.Remove(m_PointMeasureChangedEvent, value);
        }
    }

  /// <summary>  
  ///  Method raising the event attached to PointMeasureChangedEventHandler.
  /// </summary>
     unsafe protected void raise_PointMeasureChangedEvent ( 
         AnnotationStyle * pStyle, 
         float fX, 
         float fY, 
         float fValue ) 
    {
        PointMeasureChangedEventHandler copy = m_PointMeasureChangedEvent;
        if (copy != null)  
            copy ( pStyle, fX, fY, fValue ) ;

    }

    /// ***********************************************************************
  ///
  ///Deletegate to handler the Line measurement changed event.
  /// </summary>
  /// ***********************************************************************
      unsafe public delegate void LineMeasureChangedEventHandler ( 
          AnnotationStyle * pStyle, 
          float fLength, 
          MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit );

     private LineMeasureChangedEventHandler m_LineMeasureChangedEvent;
  /// <summary>  
  /// Event attached to LineMeasureChangedEventHandler.
  /// </summary>
    public event LineMeasureChangedEventHandler LineMeasureChangedEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_LineMeasureChangedEvent = (LineMeasureChangedEventHandler)System.Delegate.Combine(m_LineMeasureChangedEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_LineMeasureChangedEvent = (LineMeasureChangedEventHandler) System.Delegate.Remove(m_LineMeasureChangedEvent, value);
        }
    }

  /// <summary>  
  ///  Method raising the event attached to LineMeasureChangedEventHandler.
  /// </summary>
       unsafe protected void raise_LineMeasureChangedEvent ( 
          AnnotationStyle * pStyle, 
          float fLength, 
          MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit ) 
    {
        LineMeasureChangedEventHandler copy = m_LineMeasureChangedEvent;
        if (copy != null)  
            copy ( pStyle, fLength, eUnit) ;

    }

    /// ***********************************************************************
  ///
  ///Deletegate to handler the ROI measurement changed event.
  /// </summary>
  /// ***********************************************************************
      unsafe public delegate void ROIMeasureChangedEventHandler ( 
                        AnnotationStyle * pStyle, 
                        float fMean, 
                        float fStdDev, 
                        float fArea, 
                        MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit );


     private ROIMeasureChangedEventHandler m_ROIChangedEvent;
  /// <summary>  
  /// Event attached to ROIMeasureChangedEventHandler.
  /// </summary>
    public event ROIMeasureChangedEventHandler ROIChangedEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_ROIChangedEvent = (ROIMeasureChangedEventHandler)System.Delegate.Combine(m_ROIChangedEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_ROIChangedEvent = (ROIMeasureChangedEventHandler) System.Delegate.Remove(m_ROIChangedEvent, value);
        }
    }

  /// <summary>  
  ///  Method raising the event attached to ROIMeasureChangedEventHandler.
  /// </summary>
       unsafe protected void raise_ROIChangedEvent (
           AnnotationStyle * pStyle, 
           float fMean, 
           float fStdDev, 
           float fArea, 
           MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit ) 
    {
        ROIMeasureChangedEventHandler copy = m_ROIChangedEvent;
        if (copy != null)  
            copy ( pStyle, fMean, fStdDev, fArea, eUnit) ;

    }

   /// ***********************************************************************
  ///
  ///Deletegate to handler the FreeHand annotation changed event.
  /// </summary>
  /// ***********************************************************************
      unsafe public delegate void FreeHandChangedEventHandler ( 
         AnnotationStyle * pStyle ) ;

     private FreeHandChangedEventHandler m_FreeHandChangedEvent;
  /// <summary>  
  /// Event attached to FreeHandChangedEventHandler.
  /// </summary>
    public event FreeHandChangedEventHandler FreeHandChangedEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_FreeHandChangedEvent = (FreeHandChangedEventHandler)System.Delegate.Combine(m_FreeHandChangedEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_FreeHandChangedEvent = (FreeHandChangedEventHandler) System.Delegate.Remove(m_FreeHandChangedEvent, value);
        }
    }

  /// <summary>  
  ///   Method raising the event attached to FreeHandChangedEventHandler.
  /// </summary>
       unsafe protected void raise_FreeHandChangedEvent ( 
          AnnotationStyle * pStyle ) 
    {
        FreeHandChangedEventHandler copy = m_FreeHandChangedEvent;
        if (copy != null)  
            copy ( pStyle );

    }

    /// ***********************************************************************
  ///
  ///Deletegate to handler the TextChanged event.
  /// </summary>
  /// ***********************************************************************
    unsafe public delegate void TextChangedEventHandler ( 
      AnnotationStyle * pStyle, 
      NativeString* strNewStr );

     private TextChangedEventHandler m_TextChangedEvent;
  /// <summary>  
  /// Event attached to TextChangedEventHandler.
  /// </summary>
    public event TextChangedEventHandler TextChangedEvent
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            m_TextChangedEvent = (TextChangedEventHandler)System.Delegate.Combine(m_TextChangedEvent, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            m_TextChangedEvent = (TextChangedEventHandler) System.Delegate.Remove(m_TextChangedEvent, value);
        }
    }

  /// <summary>  
 /// Method raising the event attached to TextChangedEventHandler.
 /// </summary>
    unsafe protected void raise_TextChangedEvent (
        AnnotationStyle * pStyle,
        NativeString* strNewStr )
    {
        TextChangedEventHandler copy = m_TextChangedEvent;
        if (copy != null)  
            copy ( pStyle, strNewStr );

    }

    /// ***********************************************************************
    ///
    /// Type converstion from managed display quadrant to the native one.
    /// </summary>
    /// <param name="eQuadrant">
    /// Quadrant value in DisplayQuadrant enum.
    /// </param>
    /// <returns>
    /// Converted native display location.
    /// </returns>
    /// ***********************************************************************
    private AnnotationConstants.DisplayLocation.DisplayLocation ConvertToInternalLoc(DisplayQuadrant eQuadrant)
    {
      switch(eQuadrant)
        {
          case DisplayQuadrant.None:
              return AnnotationConstants.DisplayLocation.DisplayLocation.dlNone;
          case DisplayQuadrant.TopLeftQuadrant:
              return AnnotationConstants.DisplayLocation.DisplayLocation.dlTopLeftQuadrant;
          case DisplayQuadrant.TopRightQuadrant:
              return AnnotationConstants.DisplayLocation.DisplayLocation.dlTopRightQuadrant;
          case DisplayQuadrant.BottomRightQuadrant:
              return AnnotationConstants.DisplayLocation.DisplayLocation.dlBottomRightQuadrant;
          case DisplayQuadrant.BottomLeftQuadrant:
              return AnnotationConstants.DisplayLocation.DisplayLocation.dlBottomLeftQuadrant;
          default:
              return AnnotationConstants.DisplayLocation.DisplayLocation.dlNone;
        }
      
    }
  
  /// <summary>  
  /// Protected member pointing to a native ViewController object.
  /// </summary>
  unsafe protected QuataTia.ViewController *m_pCoreController;

  /// <summary>  
  /// Delegates handed to the native controller, kept alive as long as this controller.
  /// </summary>
  private readonly List<Delegate> m_Callbacks = new List<Delegate>();

  /// <summary>  
  /// Method keeping a managed callback alive and returning its native function pointer.
  /// </summary>
  protected IntPtr Callback(Delegate pCallback)
  {
    m_Callbacks.Add(pCallback);
    return Marshal.GetFunctionPointerForDelegate(pCallback);
  }

  /// <summary>  
  /// Method registering the measurement and annotation handlers with the native controller.
  /// </summary>
  unsafe protected void RegisterAnnotationCallbacks()
  {
    QuataTia.ViewController.SetAnnotationCallbacks(m_pCoreController,
      Callback(new AnnotationSizeCallback.Delegate(OnPointMeasurementChanged)),
      Callback(new AnnotationUnitCallback.Delegate(OnLineMeasurementChanged)),
      Callback(new AnnotationSizeUnitCallback.Delegate(OnROIMeasurementChanged)),
      Callback(new AnnotationStyleDataCallback.Delegate(OnTextChanged)),
      Callback(new AnnotationStyleCallback.Delegate(OnFreeHandChanged)));
  }

  /// <summary>  
  /// Push a tool on the native tool state so it takes part in the interaction.
  /// </summary>
  unsafe public void PushToolState(int nTool)
  {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.PushToolState(m_pCoreController, nTool);
    }
  }

  /// <summary>  
  /// Pop a tool from the native tool state.
  /// </summary>
  unsafe public void PopToolState(int nTool)
  {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.PopToolState(m_pCoreController, nTool);
    }
  }

  public void PushToolState(Single3DToolState eTool)
  {
    PushToolState((int)eTool);
  }

  public void PopToolState(Single3DToolState eTool)
  {
    PopToolState((int)eTool);
  }

  /// <summary>  
  /// Whether the metadata overlay of the given view is shown.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  unsafe public bool GetMetaDataVisible(int nView)
  {
    return m_pCoreController != null && QuataTia.ViewController.GetMetaDataVisible(m_pCoreController, nView);
  }

  unsafe public void SetMetaDataVisible([MarshalAs(UnmanagedType.U1)] bool bVisible, int nView)
  {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.SetMetaDataVisible(m_pCoreController, bVisible, nView);
    }
  }

  /// <summary>  
  /// Show the metadata value of strKey, printf-formatted by strFormat, in a quadrant of a view.
  /// </summary>
  unsafe public void SetMetadataDisplayItem(string strKey, DisplayQuadrant eQuadrant, string strFormat, int nView)
  {
    if (m_pCoreController != null)
    {
      IntPtr pKey = Marshal.StringToHGlobalAnsi(strKey);
      IntPtr pFormat = Marshal.StringToHGlobalAnsi(strFormat);
      QuataTia.ViewController.SetMetadataDisplayItem(m_pCoreController, (sbyte*)pKey, ConvertToInternalLoc(eQuadrant), (sbyte*)pFormat, nView);
      Marshal.FreeHGlobal(pKey);
      Marshal.FreeHGlobal(pFormat);
    }
  }

  unsafe public void SetMetadataTextFont(TextFont eFont, int nView)
  {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.SetMetadataTextFont(m_pCoreController, (int)eFont, nView);
    }
  }

  unsafe public void SetMetaDataTextVerticalSpacing(float fCharHeight, int nView)
  {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.SetMetaDataTextVerticalSpacing(m_pCoreController, fCharHeight, nView);
    }
  }

  unsafe public void SetMetaDataTextColor(float fRed, float fGreen, float fBlue, float fAlpha, int nView)
  {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.SetMetaDataTextColor(m_pCoreController, fRed, fGreen, fBlue, fAlpha, nView);
    }
  }

  unsafe public void ClearMetaDataDisplayItems(int nView)
  {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.ClearMetaDataDisplayItems(m_pCoreController, nView);
    }
  }

  /// <summary>  
  /// Method releasing the native controller.
  /// </summary>
  unsafe private void DisposeAll()
  {
    if (m_pCoreController != null)
    {
      QuataTia.ViewController.Destroy(m_pCoreController);
      m_pCoreController = null;
    }
  }

   /// <summary>  
   /// Method initializing the view controller to work with the set framework.
   /// </summary>
   /// <param name="pFramework">
   /// Framework that should control the view controller.
   /// </param>
   public abstract void Initialize(Component pFramework);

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
     DisposeAll();
  }

  public void Dispose()
  {
    Dispose(true);
    System.GC.SuppressFinalize(this);
  }
  
  // Raise a event when the annotation measurement changed. This is for
  // generic measurement.
  // The event takes the parameter of the global AnnotationStyle. The
  // local style should be managed on the managed level.

  /// <summary>  
  /// Method raising the point measurement changed event.
  /// </summary>
  unsafe protected void OnPointMeasurementChanged(AnnotationStyle* pStyle, float fX, float fY, float fValue)
  {
    PointMeasureChangedEventHandler copy = m_PointMeasureChangedEvent;
    if (copy != null)
      copy(pStyle, fX, fY, fValue);
  }

  /// <summary>  
  /// Method raising the line measurement changed event.
  /// </summary>
  unsafe protected void OnLineMeasurementChanged(AnnotationStyle* pStyle, float fLength, MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit)
  {
    LineMeasureChangedEventHandler copy = m_LineMeasureChangedEvent;
    if (copy != null)
      copy(pStyle, fLength, eUnit);
  }

  /// <summary>  
  /// Method raising the ROI measurement changed event.
  /// </summary>
  unsafe protected void OnROIMeasurementChanged(AnnotationStyle* pStyle, float fMean, float fStdDev, float fArea, MeasurementConstants.UnitOfMeasure.UnitOfMeasure eUnit)
  {
    ROIMeasureChangedEventHandler copy = m_ROIChangedEvent;
    if (copy != null)
      copy(pStyle, fMean, fStdDev, fArea, eUnit);
  }

  /// <summary>  
  /// Method raising the text changed event.
  /// </summary>
  unsafe protected void OnTextChanged(AnnotationStyle* pStyle, NativeString* strNewStr)
  {
    TextChangedEventHandler copy = m_TextChangedEvent;
    if (copy != null)
      copy(pStyle, strNewStr);
  }

  /// <summary>  
  /// Method raising the freehand annotation changed event.
  /// </summary>
  unsafe protected void OnFreeHandChanged(AnnotationStyle* pStyle)
  {
    FreeHandChangedEventHandler copy = m_FreeHandChangedEvent;
    if (copy != null)
      copy(pStyle);
  }

  };
}
