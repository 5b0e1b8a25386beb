using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;

using System.Runtime.CompilerServices;

namespace QuataTia.AVT {
/// ***********************************************************************
///
///This class encapsulates a QuataTia framework and provides functions and events
///for users to create and use component for OEM, producing a stand alone 2D and 3D viewer.
///
/// </summary>
/// ***********************************************************************
public partial class Component : IDisposable {
  /// ***********************************************************************
  ///
  ///Deletegate to handler the individual view controller data changed event.
  /// </summary>
  /// ***********************************************************************
  public delegate void DataChangedEventHandler();
  private DataChangedEventHandler m_DataChangedEvent;
  /// <summary>
  /// Event attached to DataChangedEventHandler.
  /// </summary>
  public event DataChangedEventHandler DataChangedEvent
  {
  [MethodImpl(MethodImplOptions.Synchronized)]
  add
  {
    m_DataChangedEvent = (DataChangedEventHandler)System.Delegate.Combine(m_DataChangedEvent, value);
  }
  [MethodImpl(MethodImplOptions.Synchronized)]
  remove
  {
    m_DataChangedEvent = (DataChangedEventHandler)System.Delegate.Remove(m_DataChangedEvent, value);
  }
  }

 /// <summary>  
 /// Method raising the event attached to DataChangedEventHandler.
 /// </summary>
  protected void raise_DataChangedEvent()
  {
    DataChangedEventHandler copy = m_DataChangedEvent;
    if (copy != null) copy();
      
  }

  /// <summary>  
  /// Method initializing all view controller added to this component.
  /// </summary>
  unsafe public void Initialize()
  {
    // Initialize all view controllers.
    List<ViewController>.Enumerator it = m_pControllers.GetEnumerator();
    if (it.MoveNext())
    {
      do
      {
        // Initialize each view controller.
        it.Current.Initialize(this);
      }
      while (it.MoveNext());
    }

    // Prescan the current image series if any.
    Framework.PrescanImageSeries(m_pCoreFramework);
  }

  /// <summary>  
  /// Constructor creating the native framework.
  /// </summary>
  unsafe public Component()
  {
    m_pControllers = new List<ViewController>();
    m_pCoreFramework = Framework.Create();
  }

  /// <summary>  
  /// Method starting a memory intensive background process that StopProgress can cancel.
  /// </summary>
  unsafe public void StartProgress(string strMessage)
  {
    Framework.StartProgress(m_pCoreFramework);
  }

  /// <summary>  
  /// Method releasing the view controllers and the native framework.
  /// </summary>
  unsafe private void DisposeAll()
  {
    foreach (ViewController pController in m_pControllers)
    {
      pController.Dispose();
    }
    m_pControllers.Clear();
    if (m_pCoreFramework != null)
    {
      Framework.Destroy(m_pCoreFramework);
      m_pCoreFramework = null;
    }
  }

  /// <summary>  
  /// Method paiting this component.
  /// </summary>
  unsafe public void Render()
  {
    // Issue immediate paint request.
    // The viewing area should be repainted on main thread.
    Framework.Render(m_pCoreFramework);
  }

  /// <summary>  
  /// Method adding a managed view controller to the component.
  /// </summary>
  /// <param name="pController">
  /// managed view controller.
  /// </param>
  /// <returns>
  ///True if successfully added.
  ///False if already included.
  /// </returns>
  [return: MarshalAs(UnmanagedType.U1)]
  public bool AddController(ViewController pController)
  {
    // Check whether the given view controller is already added.
    if (m_pControllers.Contains(pController))
    {
      // If already added, return
      return false;
    }

    // Not yet added, add it to our collection
    m_pControllers.Add(pController);
    return true;
  }

  /// <summary>  
  /// Method finding a managed view cotroller based on its assigned control type.
  /// </summary>
  /// <param name="nType">
  /// managed view controller type in ControllerType enum.
  /// </param>
  /// <returns>
  ///The view controller with the given control type.
  /// </returns>
  public ViewController GetController(ControllerType nType)
  {
    // Not supported
    return null;
  }


  /// <summary>  
  /// Method retrieving native Framework object.
  /// </summary>
  /// <returns>
  ///Pointer to the native Framework object.
  /// </returns>
  unsafe public Framework* GetFramework()
  {
    return m_pCoreFramework;
  }

  /// <summary>  
  /// Method setting the given image series model to display.
  /// </summary>
  /// <param name="pModel">
  /// managed image series object.
  /// </param>
  unsafe public void SetData(ImageSeries3D pModel)
  {
    // Keep a reference to this image series
    m_pData = pModel;

    // Set new loaded image series model
    if (m_pCoreFramework != null && pModel != null)
    {
      Framework.SetImageSeries3D(m_pCoreFramework, pModel.GetImageSeries3D(), 0);
    }

    // Raise data changed event.
    DataChangedEventHandler copy = m_DataChangedEvent;
    if (copy != null) copy();
  }

  /// <summary>  
  /// Method invalidating the current image series on QuataTia framework,
  /// and invoke repaint of the control. This will trigger data refresh when
  /// there is SetData() has set a new image series.
  /// </summary>
  unsafe public void InvalidateData()
  {
    // Invalidate the image series.
    Framework.InvalidateImageSeries(m_pCoreFramework);
  }


  /// <summary>  
  /// Method retrieving the current image series model.
  /// </summary>
  /// <returns>
  /// Managed image series object.
  /// </returns>
  public ImageSeries3D GetData()
  {
    // Return our local C# image series
    return m_pData;
  }

  /// <summary>  
  /// Method canceling the memory intensive background process in Resolution Framework,
  /// like loading image series into display memory.
  /// </summary>
  unsafe public void StopProgress()
  {
    Framework.CancelProgress(m_pCoreFramework);
  }

  /// <summary>  
  /// Method launching a OS specific native color dialog.
  /// </summary>
  /// <param name="pCol">
  /// pointer to a color value in unsigned 32-bit format RRGGBBAA.
  ///</param>
  ///<returns>
  ///True if the picked color is returned in tha passed pointer.
  /// </returns>
  [return: MarshalAs(UnmanagedType.U1)]
  unsafe private bool LaunchNativeColorDialog(UInt32* pCol)
  {
    ColorDialog oDialog;
    bool bRetVal = false;
    oDialog = new ColorDialog();
    Color curColor = Color.FromArgb((int)(*pCol & 0xff), ((byte*)pCol)[3],
      ((byte*)pCol)[2], ((byte*)pCol)[1]);
    oDialog.Color = curColor;     

    if (oDialog.ShowDialog() == DialogResult.OK)
    {
      *pCol = 0;
      *pCol |= oDialog.Color.A;
      *pCol |= (UInt32)(oDialog.Color.B << 8);
      *pCol |= (UInt32)(oDialog.Color.G << 16);
      *pCol |= (UInt32)(oDialog.Color.R << 24);
      bRetVal = true;
    }
    return bRetVal;

  }

  /// ***********************************************************************
  ///
  ///Private member containing a pointer to a native Framework object.
  /// </summary>
  /// ***********************************************************************
  unsafe private Framework* m_pCoreFramework;
  /// ***********************************************************************
  ///
  ///Private member holding the current image series.
  /// </summary>
  /// ***********************************************************************
  private ImageSeries3D m_pData;
  /// <summary>  
  /// Private member contain a list of all attached managed controllers.
  /// </summary>
  private readonly List<ViewController> m_pControllers;


  /// <summary>  
  /// Cleaning method.
  /// </summary>
  /// <param name="d">
  /// True whenever an explicit call is requested.
  /// </param>
  protected virtual void  Dispose([MarshalAs(UnmanagedType.U1)] bool d)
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
}
}
