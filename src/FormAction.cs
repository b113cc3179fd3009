namespace ZALBEZO
{
    /// <summary>
    /// What a form that hid itself waits for the host to pick in the drawing.
    /// </summary>
    public enum FormAction
    {
        None,
        SelectClosedPolyline,
        SelectOpenPolyline,
        SelectAngle,
        SelectPt,
        SelectFirstPt,
        SelectSecondPt
    }
}
