/// <summary>
/// Tutorial step ids as GuideSgltSc saves them in GuideId: Close = the tutorial is over.
/// </summary>
public enum SpecialGuideId
{
    Close = -1,
    Zero = 0,
    First = 1,
    Second = 2,
    Third = 3,
    Fourth = 4,
    Fifth = 5,
    Sixth = 6,
    Seventh = 7,
    Eighth = 8,
    Ninth = 9,
    Tenth = 10,
    Eleventh = 11
}
