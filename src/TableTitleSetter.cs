using UnityEngine;

/// <summary>
/// On the shot table's title row. After a unit change it writes the current units into its own row
/// and into the caption row of each club group already in the table.
/// </summary>
public class TableTitleSetter : MonoBehaviour
{
    public void SetLabelsByUnit()
    {
        addingRow.SetDataUnit(gameObject);

        for (int clubNo = 1; clubNo <= addingRow.AverageData.size; clubNo++)
        {
            GameObject caption = GameObject.Find("_" + clubNo + "b(Clone)");
            if (caption != null)
                addingRow.SetDataUnit(caption);
        }
    }
}
