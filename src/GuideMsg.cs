/// <summary>
/// Messages the windows send to GuideSgltSc.SendMsg. A message starts the current guide step when its
/// number's decimal digits contain the step id: the chat window opens steps 2, 4 and 6, the pass window
/// steps 3, 5 and 7.
/// </summary>
public enum GuideMsg
{
    ChatWinOpen = 246,
    PassWinOpen = 357
}
