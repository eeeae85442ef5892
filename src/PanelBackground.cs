/*
 * A background panel whose only setup is the iPhone 5 layout adjustment.
 */
using UnityEngine;
using SyreVik.Framework.UI;

public class PanelBackground : UIBasePanel
{

  protected override void OnAwake()
  {
    UICommon.AdjustLayoutForIPhone5(transform);
  }
}
