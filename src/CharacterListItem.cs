/*
 * One entry in the character selection carousel. Init binds a character and the owning screen,
 * shows the localized title or else the raw name, and shows the icon when opened or a web when
 * locked. Each physics step, the entry is scaled and tinted by how close the carousel's scroll
 * position is to this entry's page.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI.Extensions;

public class CharacterListItem : MonoBehaviour
{
    public CharacterData Character;
    public Color SelectedColor;
    public Color NormalColor;
    public Image Image;
    public Image Plank1;
    public Image Plank2;
    public Image Icon;
    public GameObject Web;
    public Text Name;
    public GameObject Origin;
    public int PageNumber;

    CharacterSelectionScreen _selectionScreen;

    public void UpdateCharacter()
    {
        Icon.sprite = Character.Icon;
        Icon.gameObject.SetActive(Character.Opened);
        // A missing sprite makes the icon fully transparent, so it does not draw as a plain white
        // box.
        Icon.color = Icon.sprite == null ? new Color(0f,0f,0f,0f) : Color.white;
        Web.SetActive(!Character.Opened);
    }

    public void SetAsCurrent()
    {
        _selectionScreen.SetCurrentCharacter(Character);
    }

    public void Init(CharacterData config, CharacterSelectionScreen selection_screen, int page)
    {
        _selectionScreen = selection_screen;
        PageNumber = page;

        Character = config;
        Name.text = config.Title == string.Empty ? config.Name : config.Title.Localized();
        UpdateCharacter();
    }

    void FixedUpdate()
    {
        // Init must run before the first step, since _selectionScreen is set only there. A
        // distance of one page or more gives 0 and the same page gives 1; at scroll 2.5 for page 2
        // the factor is 0.5, the scale 0.875, and the colors sit halfway between normal and
        // selected.
        var scale_factor = 1f - Mathf.Clamp01(Mathf.Abs(PageNumber - _selectionScreen.CharactersScroll.ScrollPosition));

        var target_scale = scale_factor * 0.25f + 0.75f;

        Origin.transform.localScale = new Vector3(target_scale, target_scale, target_scale);

        Image.color = Color.Lerp(NormalColor, SelectedColor, scale_factor);
        Plank1.color = Color.Lerp(NormalColor, SelectedColor, scale_factor);
        Plank2.color = Color.Lerp(NormalColor, SelectedColor, scale_factor);
    }
}
