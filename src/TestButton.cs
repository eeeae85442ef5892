/*
 * Maps the input buttons "left", "right", "up", "down" and "new" to board moves and a new board.
 * The else-if chain means at most one action per frame, checked in that order.
 */
using UnityEngine;
using SyreVik.Framework;

public class TestButton : MonoBehaviour
{
  #region MonoBehaviour method

  // Use this for initialization
  void Awake()
  {
  }

  void OnGUI()
  {
  }

  // Update is called once per frame
  void Update()
  {
    if (Input.GetButtonDown("left"))
    {
      GameManager.GetFramework<BoardManager>().MoveLeft();
    }
    else if (Input.GetButtonDown("right"))
    {
      GameManager.GetFramework<BoardManager>().MoveRight();
    }
    else if (Input.GetButtonDown("up"))
    {
      GameManager.GetFramework<BoardManager>().MoveUp();
    }
    else if (Input.GetButtonDown("down"))
    {
      GameManager.GetFramework<BoardManager>().MoveDown();
    }
    else if (Input.GetButtonDown("new"))
    {
      GameManager.GetFramework<BoardManager>().NewBoard();
    }
  }

  #endregion
}
