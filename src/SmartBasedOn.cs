/*
 * Every frame, sets targetWidget's keepAspectRatio to BasedOnHeight when the screen is wider than
 * tall, and to Free otherwise.
 */
using UnityEngine;

public class SmartBasedOn : MonoBehaviour {

    public UIWidget targetWidget;

    void Start()
    {
        SetBasedOn();
    }

    void Update()
    {
        SetBasedOn();
    }

    void SetBasedOn()
    {
        if (targetWidget)
        {
            // A square screen, such as 1080 by 1080, is not wider than tall, so it gets Free.
            UIWidget.AspectRatioSource aspectRatioSource = Screen.width > Screen.height ?
                UIWidget.AspectRatioSource.BasedOnHeight : UIWidget.AspectRatioSource.Free;

            if (targetWidget.keepAspectRatio != aspectRatioSource)
                targetWidget.keepAspectRatio = aspectRatioSource;
        }
    }
}
