/*
 * Wraps a TextMesh's text on load by inserting line breaks before words that would run past the
 * next multiple of widthText.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RichText : MonoBehaviour {
    string text = string.Empty;
    public int widthText = 15;
    void  Start() {
        text = gameObject.GetComponent <TextMesh>().text;
        int index = 0;
        int max   = 1;
        text = text.Replace("\n", string.Empty);
        for (int i = 0; i < 100; ++i) {
            int space = text.IndexOf(" ", index);
            int enter = text.IndexOf("\n", index);
            // With widthText 15, a space at 18 puts a break at index, where that word starts, and
            // max becomes 2.
            if (space > max * widthText && enter < space) {
                text = text.Insert(index, "\n");
                max++;
            }
            index = space +1;
        }
        gameObject.GetComponent<TextMesh>().text = text;
    }
    void  Update() {
    }
}
