/*
 * End-of-round panel showing a result line, the current score and the best score. Start subscribes
 * to best-score changes and shows the current best at once. Enable shows the panel with either the
 * replay or the continue button, depending on whether the level was completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalMenu : MonoBehaviour
{
    [Header("Referenes")]
    [SerializeField] Text finalText = null;
    [SerializeField] Text finalScore = null;
    [SerializeField] Text bestScore = null;

    [Header("Buttons")]
    [SerializeField] GameObject replayButton = null;
    [SerializeField] GameObject continueButton = null;

    public const string tryAgain = "TRY AGAIN!";
    
    void Start()
    {
        Singleton<Game>.Instance.EventOnBestScoreChanged += OnBestScoreChanged;
        OnBestScoreChanged(Singleton<Game>.Instance.BestScore);
    }

    void OnBestScoreChanged(int newBest)
    {
        bestScore.text = string.Format("best: {0}", newBest);
    }

    public void Enable(bool isLevelCompleted)
    {
        gameObject.SetActive(true);
        replayButton.SetActive(!isLevelCompleted);
        continueButton.SetActive(isLevelCompleted);
        finalScore.text = Singleton<Game>.Instance.CurrentScore.ToString();

        // A completed level shows its number from Game.CurrentLevel; otherwise the fixed tryAgain
        // text is shown.
        if (isLevelCompleted) finalText.text = string.Format("Level {0} completed", Singleton<Game>.Instance.CurrentLevel);
        else finalText.text = tryAgain;
    }
}
