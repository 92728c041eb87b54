/// <summary>
/// Sound kinds that the game's scripts pass to SoundManager.PlaySound.
/// </summary>
public enum SoundsTypes
{
	breakGlass,
	whoops,
	textIn,
	boom,
	good,
	shieldIn,
	shieldOut
}
