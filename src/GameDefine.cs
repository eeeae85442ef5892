/*
 * Holds one game-wide constant, AD_HEIGHT, a float set to 100.
 */
using UnityEngine;
using SyreVik.Framework;

public class GameDefine
{
  public const float AD_HEIGHT = 100;
}
