/*
 * Shows one minion's portrait: level, name, image, health and experience bars with their numbers,
 * and attack and defense. Update calls Initialise every frame, so the display keeps following the
 * MinionData object it was given. A click fades the detail texts and stats panel in or out over
 * half a second. The other pointer handlers are empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIPortraitView : MonoBehaviour, IUIBaseView<MinionData>, IPointerEnterHandler, IPointerExitHandler,IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
{
    private MinionData data;
    [SerializeField] private UIPortraitViewModel uiPortraitViewModel;
    /// <summary>
    /// Starts false, so the first click runs the fade toward alpha 1.
    /// </summary>
    bool opened = false;

    public void Initialise(MinionData data)
    {
        this.data = data;
        uiPortraitViewModel.levelText.text = data.level.ToString();
        uiPortraitViewModel.nameText.text = data.minionName;
        uiPortraitViewModel.minionImage.sprite = data.Sprite;
        // Only the x scale is changed; y and z keep their scene values.
        Vector3 barScale = uiPortraitViewModel.healthBar.transform.localScale;
        // InverseLerp gives health as a fraction of maxHealth, clamped to 0 to 1. For example, 30
        // of 120 health scales the bar to 0.25 on x. A maxHealth of 0 gives 0.
        barScale.x = Mathf.InverseLerp(0, data.maxHealth, data.health);
        uiPortraitViewModel.healthBar.transform.localScale = barScale;
        barScale = uiPortraitViewModel.xpBar.transform.localScale;
        barScale.x = Mathf.InverseLerp(0, data.maxExperience, data.experience);
        uiPortraitViewModel.xpBar.transform.localScale = barScale;
        uiPortraitViewModel.xpText.text = data.experience.ToString() + "/" + data.maxExperience.ToString();
        uiPortraitViewModel.healthText.text = data.health+ "/" + data.maxHealth ;
        uiPortraitViewModel.attackText.text = "Attack: " + data.attack;
        uiPortraitViewModel.defenseText.text = "Defense: " + data.defense;
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        opened = !opened;
        if (opened)
        {
            // The true argument runs the fade on unscaled time, so it still plays when the time
            // scale is 0.
            uiPortraitViewModel.xpText.CrossFadeAlpha(1, .5f, true);
            uiPortraitViewModel.healthText.CrossFadeAlpha(1, .5f, true);
            uiPortraitViewModel.statsPanel.CrossFadeAlpha(1, .5f, true);
            uiPortraitViewModel.attackText.CrossFadeAlpha(1, .5f, true);
            uiPortraitViewModel.defenseText.CrossFadeAlpha(1, .5f, true);
        }
        else
        {
            uiPortraitViewModel.xpText.CrossFadeAlpha(0, .5f, true);
            uiPortraitViewModel.healthText.CrossFadeAlpha(0, .5f, true);
            uiPortraitViewModel.statsPanel.CrossFadeAlpha(0, .5f, true);
            uiPortraitViewModel.attackText.CrossFadeAlpha(0, .5f, true);
            uiPortraitViewModel.defenseText.CrossFadeAlpha(0, .5f, true);
        }
    }

    /// <summary>
    /// Re-reads the data every frame. It needs Initialise to have been called first, since data is
    /// set only there.
    /// </summary>
    void Update()
    {
        Initialise(data);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}
