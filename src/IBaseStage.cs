/// <summary>
/// Contract for a game stage's lifecycle, per-frame update and UI element actions.
/// </summary>
public interface IBaseStage
{
	void Init();
	void AddTimeEvent();
	void GameBegin(float time);
	void GamePause();
	void GameOver(float time);
	void Reset();
	void Update();
	void Action(UIElementObject uiObject);
}
