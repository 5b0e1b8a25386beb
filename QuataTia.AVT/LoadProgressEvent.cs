using System;
using System.Windows.Forms;

namespace QuataTia.AVT {
/// ***********************************************************************
///
/// This enables sending messages back and forth from Core to AVT.
/// </summary>
/// ***********************************************************************
public class LoadProgressEvent : EventArgs
{
  /// <summary>
  /// Flag indicating whether user cancels the progress. This flag can be set by
  /// the handler of a progress event if user hits cancel.
  /// </summary>
  public bool bCancel ;
  public float fProgress ; 

  /// <summary>  
  /// Default constructor.
  /// </summary>
  public LoadProgressEvent()
  {
    bCancel = false;
    fProgress = 0.0f ; 
  }

};
}
