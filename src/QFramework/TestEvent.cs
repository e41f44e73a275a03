/*
 * Test event range with Start 0, TestOne 1 and End 2.
 */
namespace QFramework
{
    public enum TestEvent
    {
        Start = 0,
        TestOne,
        End
    }
}
