// Placeholders for scene builders that have not landed yet; delete each when its real one lands.
public static partial class Scenes
{
	static void Game() {}
}
