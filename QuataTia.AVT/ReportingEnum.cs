/*
 * Report event kinds and image capture sources, each given explicit integer values.
 */
namespace QuataTia.AVT
{
    public enum ReportEventType
    {
        NewManualCapture  = 4,
        AutoCaptureUpdate = 3,
        NewAutoCapture    = 2,
        SummaryChanged    = 1,
        NewReport         = 0
    };

    public enum ImageCaptureType
    {
        ManualCapture = 2,
        AutoCapture = 1,
        None = 0
    }
}
