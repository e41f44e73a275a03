// Result of the real-name check, as kept in PlayerBaseModel.RealNameStatus.
public enum VerifyResult
{
    NotVerified = 0,
    Adult = 1,
    UnderAge = 2,
}
