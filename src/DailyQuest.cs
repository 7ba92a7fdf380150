/*
 * Marks daily quests done from a comma-separated id string. Once every quest except id "5" is
 * finished, it reports quest "5" to the server one time and latches isAllDone.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyQuest
{
	public List<Quest> QuestList = new List<Quest>();
    public bool  isAllDone;
    public string[] sign_reward;
    public DailyQuest()
    {
        QuestList.Clear();
        isAllDone = false;
    }

    public void Initialization(string info)//完成 1 ， 完成全部 5， 
    {
        // Each id is matched against quest ids. When the number of ids equals QuestList.Count,
        // only isAllDone is set and no haveDone flag changes.
        string[] questid = info.Split(',');
        if (questid.Length == QuestList.Count)
        {
            isAllDone = true;
            return;
        }
        foreach (var item in questid)
        {
            foreach (var quest in QuestList)
            {
                if (quest.id == item)
                {
                    quest.haveDone = true;
                    break;
                }
            }  
        }
        
    }

    public void FinishQuest(string id)
    {
        // Example: quests "1", "2" and "5" with "1" done; FinishQuest("2") marks "2", skips "5"
        // and leaves finishall true, so MessionComplete runs with "5". The isAllDone check blocks
        // a second report.
        bool finishall = true;
        foreach (var item in QuestList)
        {
            if (item.id == id)
            {
                item.haveDone = true;
                continue;
            }
            if (item.id == "5")
            {
                continue;
            }
            if (!item.haveDone)
            {
                finishall = false;
            }
        }
        if (!isAllDone&&finishall)
        {
            GetServerDataControler.GDC.MessionComplete(null, "5");
            isAllDone = finishall;
        }
        
    }
}

public class Quest
{
    public string id;
    public string name;
    public string introduction;
    public string gold;
    public string token;
    public bool haveDone;
}
