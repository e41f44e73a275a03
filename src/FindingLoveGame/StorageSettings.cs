namespace FindingLoveGame
{
}
