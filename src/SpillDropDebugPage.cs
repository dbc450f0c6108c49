/*
 * Debug page that adds a button to unlock all levels, a hint-line toggle, and two number fields
 * that load a level. One of those fields also saves the typed number as the unlocked level. The
 * hint flag is public and static, so other code can read it.
 */
using Core.Debugging;
using Core.Debugging.Live;
using Core.Localisation;
using Core.Utils;
using UnityEngine;
using UnityEngine.UI;

public class SpillDropDebugPage : EllavioDebugPage {
    public static bool m_debugHelperLines = false;

    EllavioDebugButton m_hintLineButton;

    protected override void
        AddFunctionButtonsToList() {
        m_debugButtons.Add
            (new EllavioDebugMenu.DebugButtonConfig("Unlock All Levels", UnlockAllLevels, Color.green, Color.black));
        // The button is kept in a field so the toggle can relabel it later.
        m_hintLineButton = CreateButton(new EllavioDebugMenu.DebugButtonConfig("Hint Lines off", GiveHintLine, Color.red, Color.black));
    }

    protected override void AddInputFieldsToList() {
        m_inputFields.Add(new EllavioDebugMenu.DebugInputFieldConfig("Go To Level",InputField.ContentType.IntegerNumber, GoToLevel));
        m_inputFields.Add(new EllavioDebugMenu.DebugInputFieldConfig("Unlock Level", InputField.ContentType.IntegerNumber,GoToLevelAndUnlock));
    }

    void UnlockAllLevels() {
        // Sets the unlocked level to 1000 but does not load any level.
        SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, 1000);
    }

    void GiveHintLine() {
        m_debugHelperLines = !m_debugHelperLines;
        m_hintLineButton.SetButtonText(m_debugHelperLines ? "Hint Lines On" : "Hint Lines Off");
    }

    void GoToLevel(string value) {
        int selectedLevel = 0;
        // A failed parse leaves the value at 0, so empty or non-numeric input loads level 0.
        int.TryParse(value, out selectedLevel);
        LevelManager.Instance.LoadLevel(selectedLevel);
    }

    void GoToLevelAndUnlock(string value) {
        int selectedLevel = 0;
        int.TryParse(value, out selectedLevel);
        // Overwrites the saved unlocked level even when the new number is lower. For example,
        // typing 2 after unlocking 10 stores 2.
        SaveDataManager.SetInt(BucketGameplay.UNLOCKED_LEVEL, selectedLevel);
        LevelManager.Instance.LoadLevel(selectedLevel);
    }
}
