/*
 * Declares six parameterless commands that a game controller must answer, covering start, clear,
 * over, pause, quit and back.
 */
using UnityEngine;

public interface IGameController
{
	void GameStart();
	void GameClear();
	void GameOver();
	void GamePause();
	void GameQuit();
	void GameBack();
}
