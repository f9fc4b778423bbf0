using System.Collections;
using UnityEngine;

public partial class PulleyGui : MonoBehaviour
{
    #region Unity Methods - Utility

    /// <summary>
    /// The panel stands at the right edge, centred vertically. Inside it two rows share the spare
    /// space evenly: the slider plate beside the three carts, then play beside exit.
    /// </summary>
    private void SetButtonPositions()
    {
        m_BackgroundPos = new Vector2(Screen.width - BG_WIDTH, (Screen.height - BG_HEIGHT) / 2);
        float gapY = (BG_HEIGHT - BG_SLIDERS_HEIGHT - EXIT_BUTTON_HEIGHT) / 3;

        // slider plate and carts
        float gapX = (BG_WIDTH - BG_SLIDERS_WIDTH - CART_WIDTH) / 3;
        m_BgSlidersPos = new Vector2(m_BackgroundPos.x + gapX, m_BackgroundPos.y + gapY);

        // the two sliders side by side in the plate, the lock over them
        float sliderGap = (BG_SLIDERS_WIDTH - LEFT_SLIDER_WIDTH - RIGHT_SLIDER_WIDTH) / 3;
        float sliderY = m_BgSlidersPos.y + (BG_SLIDERS_HEIGHT - SLIDER_HEIGHT) / 2;
        m_LeftSliderPos = new Vector2(m_BgSlidersPos.x + sliderGap, sliderY);
        m_RightSliderPos = new Vector2(m_LeftSliderPos.x + LEFT_SLIDER_WIDTH + sliderGap, sliderY);
        m_LockPos = new Vector2(m_BgSlidersPos.x + (BG_SLIDERS_WIDTH - LOCK_WIDTH) / 2, m_BgSlidersPos.y + (BG_SLIDERS_HEIGHT - LOCK_HEIGHT) / 2);

        // the carts top to bottom along the plate
        float cartX = m_BgSlidersPos.x + BG_SLIDERS_WIDTH + gapX;
        float cartGap = (BG_SLIDERS_HEIGHT - 3 * CART_HEIGHT) / 4;
        m_CartTopPos = new Vector2(cartX, m_BgSlidersPos.y + cartGap);
        m_CartMiddlePos = new Vector2(cartX, m_CartTopPos.y + CART_HEIGHT + cartGap);
        m_CartBottomPos = new Vector2(cartX, m_CartMiddlePos.y + CART_HEIGHT + cartGap);

        // play and exit
        float buttonY = m_BgSlidersPos.y + BG_SLIDERS_HEIGHT + gapY;
        gapX = (BG_WIDTH - PLAY_BUTTON_WIDTH - EXIT_BUTTON_WIDTH) / 3;
        m_PlayButtonPos = new Vector2(m_BackgroundPos.x + gapX, buttonY);
        m_ExitButtonPos = new Vector2(m_PlayButtonPos.x + PLAY_BUTTON_WIDTH + gapX, buttonY);
    }

    // Coroutines

    /// <summary>
    /// Finishes the lift, drops the picked-up item into the cart and hands control back as
    /// LowerPulley does when nothing was picked up.
    /// </summary>
    IEnumerator ReleaseItemIntoCart()
    {
        // the rest of the 2 seconds the magnet takes to come up
        yield return new WaitForSeconds(1.5f);

        // let go of what AddObjectToMagnet hung on the magnet
        foreach (PulleyItem item in m_Magnet.GetComponentsInChildren<PulleyItem>())
        {
            item.transform.parent = null;
            if (item.rigidbody != null)
            {
                item.rigidbody.isKinematic = false;
            }
        }

        m_MagnetIsActive = false;
        m_GuiEnabled = true;
        AddControllerListeners();

        // the tablet shows the carts from this count
        Messenger<int>.Invoke("PulleyGameCartLoadCount", m_ItemsPickedUpCount);
    }
    #endregion
}
