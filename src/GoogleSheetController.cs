/*
 * Loads the GoogleSheetData asset sheetData_android from Resources and exposes it. LoadData
 * returns false if the asset is missing or of another type, since the as-cast then yields null.
 * SetLanguage needs a successful LoadData first.
 */
using UnityEngine;

public class GoogleSheetController : MonoBehaviour
{
    private GoogleSheetData _sheetData;

    public GoogleSheetData SheetData
    {
        get
        {
            return _sheetData;
        }
    }

    public bool LoadData()
    {
        bool success = false;
        _sheetData = Resources.Load("sheetData_android") as GoogleSheetData;
        if (_sheetData != null)
        {
            success = true;
        }

        return success;
    }

    public void SetLanguage(string language)
    {
        _sheetData.CurrentLanguage = language;
    }
}
