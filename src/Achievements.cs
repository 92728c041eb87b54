/// <summary>
/// Achievement names; AchievManager sends each one's text as the achievement id.
/// </summary>
public enum Achievements
{
	DodgeMaster,
	Accidentless,
	Geograph,
	IAmBlind,
	Intro
}
