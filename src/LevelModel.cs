/*
 * Holds per-level inspector settings, mostly as a bool switch placed beside the data it governs.
 * They cover objects to activate or deactivate at the first and second destinations and at level
 * end, delay and display times, a fade animator, optional fail and complete texts, and objects
 * listed for the start of the level. None of these fields are read in this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelModel : GameElements
{
    [Header("Simple Without Activation, Deactivation and Effects")]
    public bool isSimple; 

    [Header("Objects to Activate at First Destination")]
	public bool  is1stDestinationActivation;
	public GameObject[] FirstDestinationActivation;

    [Header("Objects to Deactivate at First Destination")]
	public bool  is1stDestinationDeactivation;
	public GameObject[] FirstDestinationDeactivation;

    [Header("Objects to Activate at Second Destination. If Available")]
    public bool is2ndDestinationActivation; 
	public GameObject[] SecondDestinationActivation;

	[Header("Objects to Deactivate at Second Destination. If Available")]
	public bool is2ndDestinationDeactivation;
	public GameObject[] SecondDestinationDeactivation;

	[Header("Objects to Activate In Level End Effect")]
	public bool isLevelEndActivation;
	public GameObject[] LevelEndActivation;

	[Header("Objects to Deactivate In Level End Effect")]
	public bool isLevelEndDeactivation;
	public GameObject[] LevelEndDeactivation;


    [Header("Objects Activation Deactivation Delay")]
    public bool isActivationDeactivationDelay;
    /// <summary>
    /// The times here are plain floats, so their unit is whatever the reading code assumes.
    /// </summary>
    public float ActivationDeactivationDelayTime; 

    [Header("Level End Effect Time")]
    public bool isLevelEndTime; 
	public float EndTime;

    [Header("GameOver Delay Time")]
    public bool isGameOverDelay;
    public float GameOverDelay;

    [Header("How Much Time Hint Box Should Display")]
    public bool isDisplayBox;
    public float HintBoxDisplayTime;

    [Header("How Much Time After Hint Box Appear")]
    public bool isBoxDelay;
    public float HintBoxDelayTime;

    [Header("Fade In and Out Time")]
    public bool isFadeOutEffect; 
    public float FadeInOutTime;

    [Header("Animator for Fade in and Out")]
    public Animator FadeInAndOut; 

    [Header("Level Failed Text Area if Available")]
    public bool isLevelFailedExtraText;
    public Text levelFailedText;
    /// <summary>
    /// Each optional text pairs a Text target with the string meant for it, under its own enable
    /// flag.
    /// </summary>
    public string FailedText;

    [Header("Level Complete Text Area if Available")]
    public bool isLevelCompleteExtraText;
    public Text levelCompleteText;
    public string CompletedText;

    public GameObject[] thingsToActivateInStart;
}
