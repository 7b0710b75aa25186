/*
 * Slides an object from its scene position toward a marker's position with an accelerating lerp,
 * then keeps stepping it along its local X axis. Disabling resets it to the start, so re-enabling
 * replays the approach.
 */
using UnityEngine;
using System.Collections;

public class AnaEkranArkaPlanIlerleme : MonoBehaviour
{
    private bool ilerle;

    private Transform myTransform;

    public GameObject HedefPozisyonObje;
    public float Hiz = 1;

    private Transform BaslangicYaklasma;

    private Vector3 UIBaslangicPoz;
    private Vector3 UIHedefPoz;

    void Awake()
    {
        myTransform = transform;
    }

    void Start()
    {
        ilerle = true;

        UIBaslangicPoz = myTransform.position;
        UIHedefPoz = HedefPozisyonObje.transform.position;
        HedefPozisyonObje.SetActive(false);

        // OnEnable already ran before Start, while the target was still zero; calling it again
        // restarts the coroutine with the real target.
        OnEnable();
    }

    private void OnEnable()
    {
        StopAllCoroutines();

        StartCoroutine(HedefYereYerles(UIHedefPoz));
    }

    private void OnDisable()
    {
        myTransform.position = UIBaslangicPoz;
        StopAllCoroutines();
    }

    IEnumerator NormalIlerle()
    {
        while (ilerle)
        {
            // Moves Hiz/10 per 0.08 s step: Hiz 1 gives 0.1 units, about 1.25 units per second.
            myTransform.Translate(Hiz / 10f, 0, 0, Space.Self);
            yield return new WaitForSeconds(0.08f);
        }
        yield return null;
    }

    IEnumerator HedefYereYerles(Vector3 hedef)
    {
        // The lerp fraction grows each step, so each move covers a larger share of the remaining
        // gap. Once it reaches 1, Lerp lands exactly on the target.
        float ilerlemeZamani = Time.deltaTime * Hiz;
        while (Vector3.Magnitude(myTransform.position - hedef) > 0.05f)
        {
            ilerlemeZamani += Time.deltaTime * Hiz;
            myTransform.position = Vector3.Lerp(myTransform.position, hedef, ilerlemeZamani);
            yield return new WaitForSeconds(0.03f);
        }

        StartCoroutine(NormalIlerle());

        yield return null;
    }
}
