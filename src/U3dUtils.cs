/*
 * Declares an empty class with no members or state.
 */
using System;
using System.Security.Cryptography;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;


public class U3dUtils
{
}
