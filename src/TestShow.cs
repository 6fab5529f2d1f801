/*
 * Toggles two groups of Showables in opposite directions: Show slides showables in and hidables
 * out, and Hide reverses both and also hides the buy button root.
 */
using UnityEngine;

public class TestShow : MonoBehaviour {

    
    public Showable[] showables;
    public Showable[] hidables;
    public bool isShowing = false;

    public void Show() {
        foreach (Showable showable in showables)
        {
            showable.Show(); 
        }

        foreach (Showable hidable in hidables)
        {
            hidable.Hide();
        }

        isShowing = true;
        
    }

    public void Hide ()
    {
        foreach (Showable showable in showables)
        {
            showable.Hide();
        }
        foreach (Showable hidable in hidables)
        {
            hidable.Show();
        }
        isShowing = false;
        BuyButton.Instance.root.Hide();
    }
}
