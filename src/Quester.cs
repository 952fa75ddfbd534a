/*
 * Rebuilds the quest journal text from CPVars on each call: it clears the list, adds a line for
 * each matching condition and writes the result to the journal. SetQuestVar writes a variable and
 * refreshes in one step, and MapManager.GoTo refreshes after every map change.
 */
using TMPro;
using UnityEngine;

public class Quester : MonoBehaviour
{
    private string qList;
    public TextMeshProUGUI tmpJournal;

    public void CompareAndSetVars()
    {
        Clean();
        // A muffin count of exactly 2 adds the only quest line checked here.
        if (GetVar("item_muffin") == 2)
        {
            AddText("Talk to someone yo");
        }
        SetList();
    }

    public void SetQuestVar(string varName, int varValue)
    {
        CPVars.Instance.SetVar(varName, varValue);
        CompareAndSetVars();
    }

    void SetList()
    {
        tmpJournal.text = qList;
    }

    void Clean()
    {
        qList = "";
        tmpJournal.text = "";
    }

    int GetVar(string varName)
    {
        return (int)CPVars.Instance.GetVar(varName);
    }

    void AddText(string txt)
    {
        qList = qList + txt + "\n";
    }
}
