using UnityEngine;

//usage: attach to a canvas group with a shared cut-out-object with an PhaseViewer canvas group
//       it compares the alpha values of the layers and inverts its value from the other object
//       this causes a cutout in the UI to display the FrontEnd UI shared cutout objects
[RequireComponent(typeof(CanvasGroup))]
public class SetAlphaToInverseOfOtherAlpha : MonoBehaviour
{
    private CanvasGroup cg;
    [SerializeField]
    private CanvasGroup otherCG;


    void Awake()
    {
        // RequireComponent guarantees this lookup finds a CanvasGroup, so cg is never null in
        // Update.
        cg = this.GetComponent<CanvasGroup>();
    }

    void Update()
    {
        if (otherCG != null)
        {
            // Keeps the two alphas summing to 1, e.g. other at 0.25 gives this 0.75, so one fades
            // in as the other fades out.
            cg.alpha = 1 - otherCG.alpha;
        }
    }
}
