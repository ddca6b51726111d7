/*
 * On button click, shows the indices of both dropdowns, or an error message when the placeholder
 * dropdown's value is negative.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text;
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder;
    public void OnButtonClick()
    {
        // For values 2 and 0, the label reads "Selected values:" followed by "2 - 0" on the next
        // line.
        text.text = (dropdownWithPlaceholder.value > -1) ?
            "Selected values:\n" + 
            dropdownWithoutPlaceholder.value + " - " + 
            dropdownWithPlaceholder.value : 
            "Error: Please make a selection";
    }
}
