/*
 * Supplies the INativeShare service, whose ShareImage takes an image path.
 */
using UnityEngine;

using QFramework;


namespace FindingLoveGame
{
    public class NativeShare : INativeShare
    {
        public void ShareImage(string imagePath)
        {
            
        }
    }
}
