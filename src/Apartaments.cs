/*
 * Fills a per-floor apartment list and a shared detail panel from fixed lookup tables. The tables
 * are indexed by a zero-based floor (0–7) and an apartment position on that floor.
 * SetApartamentsCount builds the list: it hides every slot in apartamentsObjects, then shows and
 * labels the first N of them, where N comes from APARTAMENTS_COUNT. SetApartamentInfo fills the
 * detail panel with one apartment's area text and floor-plan sprite, and resizes that image by a
 * per-apartment flag. Every table is parallel, so both calls must use the same floor and apartment
 * indices.
 */
using UnityEngine;
using UnityEngine.UI;

public class Apartaments : MonoBehaviour
{
    /// <summary>
    /// Number of apartments per floor index, from 5 for index 0 down to 2 for index 7. Each value
    /// matches the lengths of that floor's name, color and area arrays and bounds the loop in
    /// SetApartamentsCount, so change them together.
    /// </summary>
    private readonly int[] APARTAMENTS_COUNT = { 5, 12, 12, 9, 8, 7, 6, 2 };
    /// <summary>
    /// Label pieces joined around the 1-based floor number and the apartment name; floor index 0,
    /// slot 2 gives "Ет. 1, ап. №: 2Б".
    /// </summary>
    private readonly string apartamentPrefixFloor = "Ет. ";
    private readonly string apartamentPrefixNum = ", ап. №: ";
    /// <summary>
    /// Slots reused for every floor. Each needs a Text as child 0 and an Image as child 1, and
    /// there must be at least 12 of them, the largest value in APARTAMENTS_COUNT.
    /// </summary>
    public GameObject[] apartamentsObjects;
    /// <summary>
    /// Detail panel targets written by SetApartamentInfo.
    /// </summary>
    public Text apartamentInfoUi;
    public Image apartamentInfoImage;


    /// <summary>
    /// Floor-plan sprites assigned in the Inspector, one array per floor, read by apartment index.
    /// Each array needs at least as many entries as that floor has apartments, or SetApartamentInfo
    /// indexes out of range.
    /// </summary>
    public Sprite[] apartamentsImageFloor_1;
    public Sprite[] apartamentsImageFloor_2;
    public Sprite[] apartamentsImageFloor_3;
    public Sprite[] apartamentsImageFloor_4;
    public Sprite[] apartamentsImageFloor_5;
    public Sprite[] apartamentsImageFloor_6;
    public Sprite[] apartamentsImageFloor_7;
    public Sprite[] apartamentsImageFloor_8;

    /// <summary>
    /// Apartment names in slot order; position i here, in the color array and in the area array all
    /// describe the same apartment.
    /// </summary>
    private readonly string[] apartamentsNamesFloor_1 = { "1А", "1Б", "2Б", "3Б", "4Б" };
    private readonly string[] apartamentsNamesFloor_2 = { "2А", "3А", "4А", "5А", "5Б", "6А", "6Б", "7А", "7Б", "8А", "8Б", "9Б" };
    private readonly string[] apartamentsNamesFloor_3 = { "9А", "10А", "10Б", "11А", "11Б", "12А", "12Б", "13А", "13Б", "14А", "14Б", "15А" };
    private readonly string[] apartamentsNamesFloor_4 = { "15Б", "16А", "16Б", "17А", "17Б", "18А", "18Б", "19А", "20А" };
    private readonly string[] apartamentsNamesFloor_5 = { "19Б", "20Б", "21А", "21Б", "22А", "23А", "24А", "25А" };
    private readonly string[] apartamentsNamesFloor_6 = { "26А", "27А", "28А", "29А", "30А", "31А", "32А" };
    private readonly string[] apartamentsNamesFloor_7 = { "33А", "34А", "35А", "36А", "37А", "38А" };
    private readonly string[] apartamentsNamesFloor_8 = { "39А", "40А" };

    /// <summary>
    /// Swatch colors painted on child 1 of each slot, alpha always 255.
    /// </summary>
    private readonly Color[] apartamentsColorsFloor_1 = { new Color32(213, 221, 234, 255), new Color32(114, 84, 38, 255), new Color32(219, 173, 102, 255), new Color32(244, 235, 196, 255), new Color32(225, 213, 99, 255) };

    private readonly Color[] apartamentsColorsFloor_2 = { new Color32(204, 203, 113, 255), new Color32(109, 137, 102, 255), new Color32(181, 227, 146, 255), new Color32(255, 213, 89, 255), new Color32(175, 148, 91, 255), new Color32(87, 218, 255, 255), new Color32(214, 197, 167, 255), new Color32(127, 255, 177, 255), new Color32(255, 255, 160, 255), new Color32(171, 203, 180, 255), new Color32(225, 176, 240, 255), new Color32(190, 190, 190, 255) };

    private readonly Color[] apartamentsColorsFloor_3 = { new Color32(204, 203, 113, 255), new Color32(109, 137, 102, 255), new Color32(174, 147, 90, 255), new Color32(180, 227, 142, 255), new Color32(237, 213, 165, 255), new Color32(255, 209, 69, 255), new Color32(255, 255, 167, 255), new Color32(87, 218, 255, 255), new Color32(255, 179, 252, 255), new Color32(124, 255, 175, 255), new Color32(194, 207, 225, 255), new Color32(167, 208, 188, 255) };

    private readonly Color[] apartamentsColorsFloor_4 = { new Color32(178, 144, 85, 255), new Color32(255, 204, 65, 255), new Color32(238, 208, 157, 255), new Color32(206, 196, 101, 255), new Color32(255, 255, 159, 255), new Color32(94, 212, 255, 255), new Color32(255, 175, 240, 255), new Color32(130, 255, 166, 255), new Color32(171, 203, 179, 255) };

    private readonly Color[] apartamentsColorsFloor_5 = { new Color32(178, 144, 84, 255), new Color32(238, 207, 157, 255), new Color32(255, 203, 64, 255), new Color32(255, 255, 158, 255), new Color32(229, 244, 244, 255), new Color32(93, 212, 255, 255), new Color32(129, 255, 166, 255), new Color32(171, 203, 179, 255) };

    private readonly Color[] apartamentsColorsFloor_6 = { new Color32(166, 151, 222, 255), new Color32(84, 217, 255, 255), new Color32(122, 255, 173, 255), new Color32(166, 208, 187, 255), new Color32(255, 255, 166, 255), new Color32(237, 212, 164, 255), new Color32(174, 145, 87, 255) };

    private readonly Color[] apartamentsColorsFloor_7 = { new Color32(209, 255, 6, 255), new Color32(92, 212, 255, 255), new Color32(128, 255, 165, 255), new Color32(170, 202, 178, 255), new Color32(255, 255, 158, 255), new Color32(177, 143, 82, 255) };

    private readonly Color[] apartamentsColorsFloor_8 = { new Color32(115, 115, 121, 255), new Color32(177, 142, 81, 255) };


    /// <summary>
    /// Area strings shown as-is in the detail panel, in the same order as the names.
    /// </summary>
    private readonly string[] apartamentsInformationFloor_1 = { "84,88 кв.м.", "51,15 кв.м.", "54,33 кв.м.", "51,03 кв.м.", "49,62 кв.м." };

    private readonly string[] apartamentsInformationFloor_2 = { "51,59 кв.м.", "90,05 кв.м.", "60,84 кв.м.", "56,43 кв.м.", "60,13 кв.м.", "56,94 кв.м.", "58,55 кв.м.", "58,92 кв.м.", "54,39 кв.м.", "54,96 кв.м.", "54,85 кв.м.", "55,56 кв.м." };

    private readonly string[] apartamentsInformationFloor_3 = { "51,90 кв.м.", "89,93 кв.м.", "57,96 кв.м.", "58,12 кв.м.", "58,39 кв.м.", "56,44 кв.м.", "54,23 кв.м.", "56,94 кв.м.", "54,85 кв.м.", "58,92 кв.м.", "55,56 кв.м.", "54,96 кв.м." };

    private readonly string[] apartamentsInformationFloor_4 = { "84,95 кв.м.", "51,59 кв.м.", "48,67 кв.м.", "90,24 кв.м.", "63,25 кв.м.", "86,64 кв.м.", "55,59 кв.м.", "88,39 кв.м.", "88,46 кв.м." };

    private readonly string[] apartamentsInformationFloor_5 = { "91,09 кв.м.", "60,06 кв.м.", "51,79 кв.м.", "55,48 кв.м.", "90,22 кв.м.", "86,64 кв.м.", "88,35 кв.м.", "88,57 кв.м." };

    private readonly string[] apartamentsInformationFloor_6 = { "51,79 кв.м.", "56,04 кв.м.", "89,86 кв.м.", "56,97 кв.м.", "82,31 кв.м.", "43,64 кв.м.", "86,55 кв.м." };

    private readonly string[] apartamentsInformationFloor_7 = { "51,84 кв.м.", "59,97 кв.м.", "93,83 кв.м.", "56,97 кв.м.", "86,98 кв.м.", "58,33 кв.м." };

    private readonly string[] apartamentsInformationFloor_8 = { "102,93 кв.м.", "84.19 кв.м." };




    /// <summary>
    /// Base sizeDelta of the detail image, used whenever the fit flag is false.
    /// </summary>
    private readonly Vector2 defaultSize = new Vector2(287.6f, 197.9f);
    /// <summary>
    /// Divisors for the fitted size: x is divided by 1.1 and y by 0.95, so the image gets narrower
    /// and taller (287.6×197.9 becomes about 261.5×208.3).
    /// </summary>
    private readonly float fitFactorX = 1.1f;
    private readonly float fitFactorY = 0.95f;




    /// <summary>
    /// Returns the area text for a floor index and apartment index. Floors outside 0–7 yield "XXX",
    /// while an apartment index past the floor's array throws IndexOutOfRangeException.
    /// </summary>
    private string GetApartamentInfoByFloorAndNumber(int floor, int apartament)
    {
        if (floor == 0)
        {
            return apartamentsInformationFloor_1[apartament];
        }
        else if (floor == 1)
        {
            return apartamentsInformationFloor_2[apartament];
        }
        else if (floor == 2)
        {
            return apartamentsInformationFloor_3[apartament];
        }
        else if (floor == 3)
        {
            return apartamentsInformationFloor_4[apartament];
        }
        else if (floor == 4)
        {
            return apartamentsInformationFloor_5[apartament];
        }
        else if (floor == 5)
        {
            return apartamentsInformationFloor_6[apartament];
        }
        else if (floor == 6)
        {
            return apartamentsInformationFloor_7[apartament];
        }
        else if (floor == 7)
        {
            return apartamentsInformationFloor_8[apartament];
        }
        return "XXX";
    }

    /// <summary>
    /// Unlike the area lookup, any floor other than 0–6, including negatives, falls through to the
    /// last floor's names; the sprite and color lookups below follow the same pattern.
    /// </summary>
    private string[] GetApartamentNumByFloor(int floor)
    {
        if (floor == 0)
        {
            return apartamentsNamesFloor_1;
        }
        else if (floor == 1)
        {
            return apartamentsNamesFloor_2;
        }
        else if (floor == 2)
        {
            return apartamentsNamesFloor_3;
        }
        else if (floor == 3)
        {
            return apartamentsNamesFloor_4;
        }
        else if (floor == 4)
        {
            return apartamentsNamesFloor_5;
        }
        else if (floor == 5)
        {
            return apartamentsNamesFloor_6;
        }
        else if (floor == 6)
        {
            return apartamentsNamesFloor_7;
        }
        return apartamentsNamesFloor_8;
    }

    /// <summary>
    /// Returns the Inspector-assigned sprite array for the floor, falling through to the last floor
    /// in the same way.
    /// </summary>
    private Sprite[] GetApartamentImageByFloor(int floor)
    {
        if (floor == 0)
        {
            return this.apartamentsImageFloor_1;
        }
        else if (floor == 1)
        {
            return this.apartamentsImageFloor_2;
        }
        else if (floor == 2)
        {
            return this.apartamentsImageFloor_3;
        }
        else if (floor == 3)
        {
            return this.apartamentsImageFloor_4;
        }
        else if (floor == 4)
        {
            return this.apartamentsImageFloor_5;
        }
        else if (floor == 5)
        {
            return this.apartamentsImageFloor_6;
        }
        else if (floor == 6)
        {
            return this.apartamentsImageFloor_7;
        }
        return this.apartamentsImageFloor_8;
    }

    /// <summary>
    /// Color table lookup with the same fall-through rule.
    /// </summary>
    private Color[] GetApartamentColorByFloor(int floor)
    {
        if (floor == 0)
        {
            return apartamentsColorsFloor_1;
        }
        else if (floor == 1)
        {
            return apartamentsColorsFloor_2;
        }
        else if (floor == 2)
        {
            return apartamentsColorsFloor_3;
        }
        else if (floor == 3)
        {
            return apartamentsColorsFloor_4;
        }
        else if (floor == 4)
        {
            return apartamentsColorsFloor_5;
        }
        else if (floor == 5)
        {
            return apartamentsColorsFloor_6;
        }
        else if (floor == 6)
        {
            return apartamentsColorsFloor_7;
        }
        return apartamentsColorsFloor_8;
    }

    /// <summary>
    /// Rebuilds the slot list for one floor. All slots are hidden first, so slots left from a floor
    /// with more apartments (12 on index 1 vs 9 on index 3) do not stay visible. floor must be 0–7
    /// because APARTAMENTS_COUNT is indexed directly; Main only calls this when the floor is below
    /// 8.
    /// </summary>
    public void SetApartamentsCount(int floor)
    {
        for (int i = 0; i < apartamentsObjects.Length; i++)
        {
            apartamentsObjects[i].SetActive(false);
        }
        string[] apartamentsNum = GetApartamentNumByFloor(floor);
        Color[] apartamentsColors = GetApartamentColorByFloor(floor);
        // Slots past this floor's count keep their earlier labels and colors but stay hidden.
        for (int i = 0; i < APARTAMENTS_COUNT[floor]; i++)
        {
            apartamentsObjects[i].SetActive(true);
            // Relies on a fixed child order in each slot: text at 0, swatch image at 1.
            Text text = apartamentsObjects[i].transform.GetChild(0).GetComponent<Text>();
            text.text = apartamentPrefixFloor + (floor + 1) + apartamentPrefixNum + apartamentsNum[i];
            Image image = apartamentsObjects[i].transform.GetChild(1).GetComponent<Image>();
            image.color = apartamentsColors[i];
        }
    }

    /// <summary>
    /// Fills the shared detail panel. The fit flag is recomputed on every call, so a fitted size
    /// from one apartment never carries over to the next.
    /// </summary>
    public void SetApartamentInfo(int floor, int apartament)
    {
        apartamentInfoUi.text = GetApartamentInfoByFloorAndNumber(floor, apartament);
        apartamentInfoImage.sprite = GetApartamentImageByFloor(floor)[apartament];
        this.FitImage(this.GetImageFitByFloorAndApartamentIndex(floor, apartament));
    }

    /// <summary>
    /// Always starts from defaultSize, so repeated calls do not compound the division.
    /// </summary>
    private void FitImage(bool scaleDown)
    {
        Vector2 sizeDelta = this.defaultSize;
        if (scaleDown)
        {
            sizeDelta.x /= this.fitFactorX;
            sizeDelta.y /= this.fitFactorY;
        }
        else
        {
            sizeDelta = this.defaultSize;
        }
        apartamentInfoImage.rectTransform.sizeDelta = sizeDelta;
    }

    /// <summary>
    /// Per-apartment table of which floor plans get the fitted size. Every pair not listed,
    /// including all of floor index 4, returns false. For example, floor 1 with apartment 3 returns
    /// true, and floor 1 with apartment 1 returns false.
    /// </summary>
    private bool GetImageFitByFloorAndApartamentIndex(int floor, int apartament)
    {
        if (floor == 0)
        {
            if (apartament == 0)
            {
                return true;
            }

            return false;

        }
        else if (floor == 1)
        {
            if (apartament == 0 || apartament == 2 || apartament == 3 ||
               apartament == 4 || apartament == 5)
            {
                return true;
            }
            return false;
        }
        else if (floor == 2)
        {
            if (apartament == 0 || apartament == 2 || apartament == 5 || apartament == 7)
            {
                return true;
            }
            return false;
        }
        else if (floor == 3)
        {
            if (apartament == 0 || apartament == 2)
            {
                return true;
            }
            return false;
        }
        else if (floor == 5)
        {
            if (apartament == 3)
            {
                return true;
            }

            return false;
        }
        else if (floor == 6)
        {
            if (apartament == 0 || apartament == 3 || apartament == 4 || apartament == 5)
            {
                return true;
            }

            return false;
        }
        else if (floor == 7)
        {
            if (apartament == 0)
            {
                return true;
            }

            return false;
        }
        return false;
    }


}
