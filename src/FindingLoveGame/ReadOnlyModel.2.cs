using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
}
