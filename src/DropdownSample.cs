/*
 * On a button click, writes both dropdowns' selected indices into the label, or an error message
 * when the placeholder dropdown's value is -1 or less.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text = default;
    
    [SerializeField] private TMP_Dropdown dropdownWithoutPlaceholder = default;
    [SerializeField] private TMP_Dropdown dropdownWithPlaceholder = default;

    public void OnButtonClick()
    {
        text.text = dropdownWithPlaceholder.value > -1 ? "Selected values:\n" + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value : "Error: Please make a selection";
    }
}
