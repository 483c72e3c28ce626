/// <summary>
/// The names of the events that Recorder logs for the study.
/// </summary>
public class EventNames
{
	public enum Names
	{
		challenge1End, challenge2End, challenge3End, challenge4End, challenge5End,
		tutorial1End, tutorial2End,
		challengeSessionEnd, tutorialSessionEnd,
		challengeSessionEndByOfftrackTimeout, tutorialSessionEndByOfftrackTimeout,
		challengeExitButtonPressed, tutorialExitButtonPressed,
		challengeExitUnconfirmed, tutorialExitUnconfirmed,
		challengeExitConfirmed, tutorialExitConfirmed,
		flowerTouched, decoyTouched,
		levelRated
	}
}
