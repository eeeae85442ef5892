/*
 * Listens for character attacks and, for each one, spawns copies of the attacker's prefab under
 * this panel. Each copy is placed at a random horizontal offset and fires its "atk" animation
 * trigger after a staggered random delay.
 */
using UnityEngine;
using SyreVik.Framework.UI;
using SyreVik.Framework;
using SyreVik.Util;

public class PanelCharacter : UIBasePanel 
{
  public float ShiftRange = 50.0f;
  public float SpawnIntervalRange = 0.3f;

  public const int MAX_LEVEL = 12;
  private int mMaxLevel;

  protected override void OnAwake()
	{
    UICommon.AdjustLayoutForIPhone5(transform);
    
    GameManager.Instance.RegisterEvent(GameEvent.CHARACTER_ATTACK, this, OnCharacterAttack);
  }

  void OnDestroy()
  {
    GameManager.Instance.UnRegisterEvent(GameEvent.CHARACTER_ATTACK, this);
  }

  private void OnCharacterAttack(object data)
  {
    AttackInfo attackInfo = (AttackInfo)data;

    string prefabPath = "Prefabs/" + attackInfo.Attacker.Prefab;
    int characterNumber = 1;
    // Ids up to MAX_LEVEL give one copy, each id above it adds one more; for example Id 14 gives 1
    // + 14 - 12 = 3 copies.
    if (attackInfo.Attacker.Id > MAX_LEVEL)
    {
      characterNumber += attackInfo.Attacker.Id - MAX_LEVEL;
    }

    Object prefab = Resources.Load(prefabPath);
    for (int i = 0; i < characterNumber; i ++)
    {
      GameObject character = Instantiate(prefab) as GameObject;
      //set character's property
      character.GetComponent<Character>().SetData(attackInfo.Attacker);
      //assign parent to this panel
      character.transform.parent = this.transform;
      //set position
      character.transform.localPosition = new Vector3(Random.Range(0,ShiftRange), 0, 0);
      //trigger attack animation after delay
      AlarmTimer.GetTimer(character).StartTimer((i+1)*Random.Range(0.1f, SpawnIntervalRange), () =>
      {
        character.GetComponent<Animator>().SetTrigger("atk");
      });
    }
  }
}
