/*
 * Shows the Android review prompt through EtceteraAndroid with the same 5, 24, 48 arguments;
 * Japanese-language devices also get their own button titles and Japanese text, all others English
 * text.
 */
using UnityEngine;

public class AskForReview : MonoBehaviour {

    static public void PopupAskForRevew()
    {
        if(Application.systemLanguage == SystemLanguage.Japanese)
        {
            EtceteraAndroid.askForReviewSetButtonTitles("今はブッチ", "ざけんな", "上等");
            EtceteraAndroid.askForReview(5, 24, 48, "夜露死苦", "孤烈餓世女汰薇悪烈薇斗喪駄致烈美勇華威汰薇悪烈薇摩武駄致", false);
        }
        else
        {
            EtceteraAndroid.askForReview(5, 24, 48, "Do you like this game?", "Please review the game if you do!", false);
        }
    }
}
