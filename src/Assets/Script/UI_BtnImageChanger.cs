/*
 * Switches a button's images and text colours between four looks: null, positive, negative and
 * need root. Each look has its own sprite array and image and text colours. Start logs an error
 * for each sprite array whose length differs from ImgToChange, then applies the look chosen by
 * n_DefaultType. Each SetImg_ method restyles the images and then calls its SetTxt_ counterpart,
 * which recolours only the text array chosen by n_TxtType. While b_isLocked is set, a request for
 * the negative look shows the null look instead.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_BtnImageChanger : MonoBehaviour
{
    /// <summary>
    /// 0 null, 1 positive, 2 negative, 3 need root. Any other value leaves the button as it was set
    /// up in the Inspector.
    /// </summary>
    public int n_DefaultType;
    public Image[] ImgToChange;
    public Color colorNull = Color.clear;
    public Color colorPositive = Color.white;
    public Color colorNegative = Color.white;
    public Color colorNeedRoot = Color.white;

    /// <summary>
    /// Chooses which text array is recoloured: 0 Text, 1 TextMeshPro, 2 TextMeshProUGUI. Other
    /// values recolour no text.
    /// </summary>
    public int n_TxtType;

    public Text[] txtToChange;
    public TextMeshPro[] txtMeshToChange;
    public TextMeshProUGUI[] txtMeshUIToChange;

    public Color TxtColorNull = Color.clear;
    public Color TxtColorPositive = Color.white;
    public Color TxtColorNegative = Color.white;
    public Color TxtColorNeedRoot = Color.white;

    /// <summary>
    /// Each sprite array is indexed in step with ImgToChange, so entry i belongs to image i and
    /// must be at least as long.
    /// </summary>
    public Sprite[] SprNull;
    public Sprite[] SprPositive;
    public Sprite[] SprNegative;
    public Sprite[] SprNeedRoot;

    public bool isTextShadow;
    /// <summary>
    /// When set, each image is expected to carry a Shadow component. The positive look turns it on,
    /// and the null and negative looks turn it off.
    /// </summary>
    public bool isImgShadow;
    /// <summary>
    /// Makes SetImg_ToNegative show the null look instead.
    /// </summary>
    public bool b_isLocked;

    // Start is called before the first frame update
    public void Start()
    {
        // A non-zero difference means the lengths differ. Each mismatching array logs its own
        // error and start-up continues. A sprite array shorter than ImgToChange makes the
        // per-image loops index past its end.
        if(ImgToChange.Length - SprNull.Length != 0)
        {
            Debug.LogError(this.gameObject.name + "Button Image 길이 오류");
        }
        if (ImgToChange.Length - SprPositive.Length != 0)
        {
            Debug.LogError(this.gameObject.name + "Button Image 길이 오류");
        }
        if (ImgToChange.Length - SprNegative.Length != 0)
        {
            Debug.LogError(this.gameObject.name + "Button Image 길이 오류");
        }
        if (ImgToChange.Length - SprNeedRoot.Length != 0)
        {
            Debug.LogError(this.gameObject.name + "Button Image 길이 오류");
        }

        switch(n_DefaultType)
        {
            case 0:
                SetImg_ToNull();
                break;

            case 1:
                SetImg_ToPositive();
                break;

            case 2:
                SetImg_ToNegative();
                break;

            case 3:
                SetImg_ToNeedRoot();
                break;
        }
    }

    public void SetImg_ToNull ()
    {
        for(int i = 0; i < ImgToChange.Length; i++)
        {
            if(isImgShadow)
            {
                ImgToChange[i].GetComponent<Shadow>().enabled = false;
            }

            // A missing sprite hides the image by making it fully transparent and keeps whatever
            // sprite it had. Otherwise the state's sprite and colour are applied.
            if(SprNull[i] == null)
            {
                ImgToChange[i].color = Color.clear;
            }
            else
            {
                ImgToChange[i].sprite = SprNull[i];
                ImgToChange[i].color = colorNull;
            }
        }

        SetTxt_ToNull();
    }

    public void SetImg_ToPositive ()
    {
        for (int i = 0; i < ImgToChange.Length; i++)
        {
            if (isImgShadow)
            {
                // The positive look is the only one that turns the shadow on.
                ImgToChange[i].GetComponent<Shadow>().enabled = true;
            }

            if (SprPositive[i] == null)
            {
                ImgToChange[i].color = Color.clear;
            }
            else
            {
                ImgToChange[i].sprite = SprPositive[i];
                ImgToChange[i].color = colorPositive;
            }
        }

        SetTxt_ToPositive();
    }

    public void SetImg_ToNegative ()
    {
        if(b_isLocked)
        {
            // The lock is checked first, so a locked button never shows the negative sprites or
            // the negative text colour.
            SetImg_ToNull();
        }
        else
        {
            for (int i = 0; i < ImgToChange.Length; i++)
            {
                if (isImgShadow)
                {
                    ImgToChange[i].GetComponent<Shadow>().enabled = false;
                }

                if (SprNegative[i] == null)
                {
                    ImgToChange[i].color = Color.clear;
                }
                else
                {
                    ImgToChange[i].sprite = SprNegative[i];
                    ImgToChange[i].color = colorNegative;
                }
            }

            SetTxt_ToNegative();
        }
    }

    public void SetImg_ToNeedRoot()
    {
        // Unlike the other looks, need root assigns its sprite even when it is null and does not
        // touch any Shadow.
        for (int i = 0; i < ImgToChange.Length; i++)
        {
            ImgToChange[i].sprite = SprNeedRoot[i];
            ImgToChange[i].color = colorNeedRoot;
        }

        SetTxt_ToNeedRoot();
    }

    public void SetTxt_ToNull()
    {
        // Only the array chosen by n_TxtType is recoloured; the other two text arrays keep their
        // current colours.
        switch(n_TxtType)
        {
            case 0:
                for(int i = 0; i < txtToChange.Length; i++)
                {
                    txtToChange[i].color = TxtColorNull;
                    if(isTextShadow)
                    {

                    }
                }
                break;

            case 1:
                for (int i = 0; i < txtMeshToChange.Length; i++)
                {
                    txtMeshToChange[i].color = TxtColorNull;
                    if (isTextShadow)
                    {

                    }
                }
                break;

            case 2:
                for (int i = 0; i < txtMeshUIToChange.Length; i++)
                {
                    txtMeshUIToChange[i].color = TxtColorNull;
                    if (isTextShadow)
                    {

                    }
                }
                break;
        }
    }
    public void SetTxt_ToPositive()
    {
        // Same selection by n_TxtType as SetTxt_ToNull, applying the positive text colour.
        switch (n_TxtType)
        {
            case 0:
                for (int i = 0; i < txtToChange.Length; i++)
                {
                    txtToChange[i].color = TxtColorPositive;
                    if (isTextShadow)
                    {

                    }
                }
                break;

            case 1:
                for (int i = 0; i < txtMeshToChange.Length; i++)
                {
                    txtMeshToChange[i].color = TxtColorPositive;
                    if (isTextShadow)
                    {

                    }
                }
                break;

            case 2:
                for (int i = 0; i < txtMeshUIToChange.Length; i++)
                {
                    txtMeshUIToChange[i].color = TxtColorPositive;
                    if (isTextShadow)
                    {

                    }
                }
                break;
        }
    }

    public void SetTxt_ToNegative()
    {
        // Same selection by n_TxtType, applying the negative text colour. It is reached only
        // through an unlocked SetImg_ToNegative or a direct call.
        switch (n_TxtType)
        {
            case 0:
                for (int i = 0; i < txtToChange.Length; i++)
                {
                    txtToChange[i].color = TxtColorNegative;
                    if (isTextShadow)
                    {

                    }
                }
                break;

            case 1:
                for (int i = 0; i < txtMeshToChange.Length; i++)
                {
                    txtMeshToChange[i].color = TxtColorNegative;
                    if (isTextShadow)
                    {

                    }
                }
                break;

            case 2:
                for (int i = 0; i < txtMeshUIToChange.Length; i++)
                {
                    txtMeshUIToChange[i].color = TxtColorNegative;
                    if (isTextShadow)
                    {

                    }
                }
                break;
        }
    }
    public void SetTxt_ToNeedRoot()
    {
        // Same selection by n_TxtType, applying the need-root text colour to every text in the
        // chosen array.
        switch (n_TxtType)
        {
            case 0:
                for (int i = 0; i < txtToChange.Length; i++)
                {
                    txtToChange[i].color = TxtColorNeedRoot;
                }
                break;

            case 1:
                for (int i = 0; i < txtMeshToChange.Length; i++)
                {
                    txtMeshToChange[i].color = TxtColorNeedRoot;
                }
                break;

            case 2:
                for (int i = 0; i < txtMeshUIToChange.Length; i++)
                {
                    txtMeshUIToChange[i].color = TxtColorNeedRoot;
                }
                break;
        }
    }
}
