// PlayerBaseModel.RealNameStatus values.
public enum RealNameType
{
    /// <summary>
    /// The real-name check has not been done yet.
    /// </summary>
    NotCheck = 0,
    Adult = 1,
    Child = 2,
}
