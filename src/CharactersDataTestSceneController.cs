/*
 * Test screen for character data. It loads the character JSON into CharactersData. One button
 * shows the maximum level for the typed character id, and the other shows the experience needed to
 * reach the next level from the typed level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CharactersDataTestSceneController : MonoBehaviour
{
    [SerializeField]
    private TextAsset charactersDataJson;

    [SerializeField]
    private InputField characterId;

    [SerializeField]
    private InputField characterCurrentLevel;

    [SerializeField]
    private Button getMaxLevelButton;

    [SerializeField]
    private Button getExpButton;

    [SerializeField]
    private Text resultText;

    // Start is called before the first frame update.
    void Start()
    {
        // The data must be loaded before either button is pressed.
        CharactersData.LoadFromJson(charactersDataJson.text);

        getMaxLevelButton.onClick.AddListener(() =>
        {
            resultText.text = $"最大レベル: {CharactersData.GetMaxLevel(characterId.text)}";
        });

        getExpButton.onClick.AddListener(() =>
        {
            // int.Parse throws on empty or non-numeric level text, and then the result text is not
            // updated.
            resultText.text = $"レベルアップに必要な経験値: {CharactersData.GetRequiredExpToNextLevel(characterId.text, int.Parse(characterCurrentLevel.text))}";
        });
    }
}
