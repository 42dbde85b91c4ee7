/*
 * Sets the quest-line text from the scene that QuestLineManager targets. Three known scenes map to
 * entries 0, 1 and 2 of the localized table, and any other scene blanks the text. The current
 * language's bold font and white colour are then applied.
 */
using UnityEngine;
using TMPro;

public class UI_QuestLine : MonoBehaviour
{
    private const string uiTextPath = "MapUI/jsonQuestLine";
    public TextMeshProUGUI txt_QuestLine;

    public void CheckQuestLine()
    {
        switch (QuestLineManager.Instance.targetScene)
        {
            case SceneEnum.StartTutorial:
                txt_QuestLine.text = JsonLoader.GetString(0, uiTextPath);
                break;

            case SceneEnum.Stage_first_2:
                txt_QuestLine.text = JsonLoader.GetString(1, uiTextPath);
                break;

            case SceneEnum.MiddleBoss:
                txt_QuestLine.text = JsonLoader.GetString(2, uiTextPath);
                break;

            default:
                txt_QuestLine.text = string.Empty;
                break;
        }

        txt_QuestLine.font = FontManager.Instance.GetUIBoldFontSDF(OptionManager.Instance.langType);
        txt_QuestLine.color = FontManager.Instance.GetUIFontColor_White();
    }
}
