/// <summary>
/// The scene's single developer-mode flag, set when Scene.Build runs.
/// </summary>
public class DeveloperModeBehaviour : MonoBehaviourSingleton<DeveloperModeBehaviour>
{
	public bool isDeveloper;
}
