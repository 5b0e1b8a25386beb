using System;

namespace QuataTia.AVT
{
    /// <summary>
    /// This structure represents the key-value pairs that we use to display Report information. It has two strings. The first
    /// is a string that indicates a "key" to metadata we want displayed in the report. The second is a string that represents
    /// what we display in the Report preview pane as the label for the key-value pair.
    /// </summary>
    public struct ReportInfoItem
    {
        public String sDisplayLabel;

        public String sMetadataTag;
    }

    public struct ReportRiskCategory
    {
        public Int32 nMinAgatstonScore;

        public Int32 nMaxAgatstonScore;

        public String sDescription;
    }

}
