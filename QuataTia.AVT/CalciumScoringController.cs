namespace QuataTia.AVT
{
    /// <summary>
    /// <p> This enum represents all possible tools that can be selected.
    /// <p> #SelectionTool
    /// <p> #WindowLevelTool
    /// <p> #NavigationTool
    /// <p> #AnnotationTool
    /// </summary>
    public enum CalciumScoringToolType
    {
        Selection   = 0,
        WindowLevel = 2,
        Navigation  = 3,
        Annotation  = 4
    };

    public enum CalciumScoringToolState
    { 
        SelectionState     = 0,
        UnSelectionState   = 1,
        NavigationState    = 3,
        AnnotationState    = 4,
        MeasurementState   = 5,
        WindowLevelState   = 6
    }
}
