/*
 * Test event range with Start 2, TestB 3 and End 4, so Start equals TestEvent.End.
 */
namespace QFramework
{
    public enum TestEventB
    {
        Start = 2,
        TestB,
        End
    }
}
