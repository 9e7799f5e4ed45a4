/*
 * Builds six practice problems for one operation, draws their operands, sign and equals mark as
 * sprites on the canvas, and grades six input fields against stored answers. Start calls
 * FillingInNumbers, which picks the operation from the scene's build index, generates operand
 * pairs, places digit sprites through GenerNumber and fills masOtv. ReStartCanvas works in two
 * presses per round. The first press grades the fields and changes the static score. The second
 * either reloads the scene for a new set or, at six or more points, records progress in
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class GeneratingNumbers : MonoBehaviour
{
    /// <summary>
    /// Holds one answer per problem, indexed like fl; the values are doubles because power and root
    /// go through Math.
    /// </summary>
    double[] masOtv = new double[6];
    public GameObject ok;
    public InputField[] fl;
    public Text text;
    public GameObject canvas;
    /// <summary>
    /// Static, so the score carries over scene reloads; ActivLvl sets it back to 0 when the level
    /// menu starts.
    /// </summary>
    public static int balls;
    void Start()
    {

        FillingInNumbers();
    }
    public void FillingInNumbers()
    {
        string scene = String.Empty;
        text.text = "Очки: " + balls + " / 6";
        // Build index 5 is not listed here; mixed mode chooses a sign for each problem inside the
        // loop below.
        switch (SceneManager.GetActiveScene().buildIndex)
        {
            case 1: scene = "plus"; break;
            case 2: scene = "minus"; break;
            case 3: scene = "time"; break;
            case 4: scene = "division"; break;
            case 6: scene = "pow"; break;
            case 7: scene = "sqrt"; break;
        }
        int mas = 0;
        int mas2 = 0;
        int DivMas = 0;
        // This is the exclusive upper bound for operands: difficulty 1 gives 0–9, 2 gives 0–99 and
        // 3 gives 0–999, which matches the one- to three-digit layouts below.
        int NumSign = (int)Math.Pow(10, ActiveTtainingsLvl.difficulty);
        // Twelve passes make six problems: an even i draws the first operand and the sign, and an
        // odd i draws the second operand and stores the answer in masOtv[i / 2].
        for (int i = 0; i < 12; i++)
        {
            if (i % 2 == 0)
            {
                if (scene == "sqrt")
                {
                    // Retries until the value is a perfect square, so the root is a whole number;
                    // with difficulty 2 only 0, 1, 4, …, 81 pass.
                    do
                    { mas = UnityEngine.Random.Range(0, NumSign); } while (Math.Sqrt(mas) % 1 != 0);
                }
                else
                { mas = UnityEngine.Random.Range(0, NumSign); }
                // Mixed mode rerolls the operation for every problem, and the choice stays in
                // scene for the odd pass that computes the answer.
                if (SceneManager.GetActiveScene().buildIndex == 5)
                {
                    int RandSign = UnityEngine.Random.Range(0, 100);
                    if (RandSign % 4 == 0) { scene = "plus"; }
                    if (RandSign % 4 == 1) { scene = "minus"; }
                    if (RandSign % 4 == 2) { scene = "time"; }
                    if (RandSign % 4 == 3) { scene = "division"; }
                }
                // Keeps the dividend so the divisor can be chosen to divide it exactly.
                if(scene == "division") { DivMas = mas; }
            }
            else if(scene != "sqrt")
            {
                if(scene == "division")
                {
                    // The divisor is drawn from 1 upward, so it is never zero, and redrawn until
                    // the remainder is zero. At difficulty 1, a dividend of 8 accepts 1, 2, 4 or
                    // 8, and a dividend of 0 accepts the first draw.
                    do
                    { mas = UnityEngine.Random.Range(1, NumSign); } while (DivMas % mas != 0);
                }    
                else if (scene == "pow")
                {
                    // Power problems square the first operand.
                    mas = 2;
                }
                else
                {
                    mas = UnityEngine.Random.Range(0, NumSign);
                }
            }
            // Root problems have no second operand, so the odd pass reuses the radicand left in
            // mas, and mas2 equals mas when the answer is computed.
            string numb_string = Convert.ToString(mas);


            int n = 0;
            int k = 0;
            // For roots, both passes of a pair use the even row index, and k = 120 moves their
            // digits to the right.
            if (scene == "sqrt")
            {
                n = ((i / 2) * 2);
                k = 120;
            }
            else
            {
                n = i;
            }
            // Each digit is a separate sprite loaded by its digit name. Longer numbers get a
            // smaller scale and spread-out offsets: 47 becomes "4" at -170 and "7" at -130.
            if (numb_string.Length == 1)
            {
                GenerNumber(numb_string, n, 0.5f, -150 + k);
            }
            else if (numb_string.Length == 2)
            {
                GenerNumber(Convert.ToString(numb_string[0]), n, 0.35f, -170 + k);
                GenerNumber(Convert.ToString(numb_string[1]), n, 0.35f, -130 + k);
            }
            else if (numb_string.Length == 3)
            {
                GenerNumber(Convert.ToString(numb_string[0]), n, 0.30f, -170 + k);
                GenerNumber(Convert.ToString(numb_string[1]), n, 0.30f, -140 + k);
                GenerNumber(Convert.ToString(numb_string[2]), n, 0.30f, -110 + k);
            }


            // Sign and equals sprites are added once per problem. For an even i, y = 160 - 35 * i
            // gives the same row as the digits' 160 - 70 * (i / 2).
            if (i % 2 == 0)
            {
                GameObject ob = new GameObject();
                GameObject equals = new GameObject();

                ob.AddComponent<Image>();
                ob.GetComponent<Image>().sprite = Resources.Load<Sprite>(scene);

                equals.AddComponent<Image>();
                equals.GetComponent<Image>().sprite = Resources.Load<Sprite>("equals");
                if (scene == "plus")
                { ob.transform.localScale = new Vector2(0.5f, 0.4f); }
                if (scene == "minus")
                { ob.transform.localScale = new Vector2(0.5f, 0.2f); }
                if (scene == "time")
                { ob.transform.localScale = new Vector2(0.5f, 0.4f); }
                if (scene == "division")
                { ob.transform.localScale = new Vector2(0.3f, 0.5f); }
                if (scene == "pow")
                { ob.transform.localScale = new Vector2(0.3f, 0.3f); }
                if (scene == "sqrt")
                { ob.transform.localScale = new Vector2(0.6f, 0.6f); }
                if (scene == "sqrt")
                { ob.transform.position += new Vector3(-100, 160 - 35 * i, -3); }
                else
                { ob.transform.position += new Vector3(-75, 160 - 35 * i, -3); }
                // With worldPositionStays false, the offset set above becomes the position
                // relative to the canvas.
                ob.transform.SetParent(canvas.transform, false);

                equals.transform.position += new Vector3(75, 160 - 35 * i, -3);
                equals.transform.SetParent(canvas.transform, false);
                equals.transform.localScale = new Vector2(0.5f, 0.2f);
            }
            if (i % 2 == 1)
            {
                // mas2 still holds the first operand from the previous pass; for 7 then 3, plus
                // gives 10 and minus gives 4.
                if (scene == "plus") { masOtv[i / 2] = mas2 + mas; }
                if (scene == "minus") { masOtv[i / 2] = mas2 - mas; }
                if (scene == "time") { masOtv[i / 2] = mas2 * mas; }
                // This integer division is exact because the divisor was chosen to divide the
                // dividend.
                if (scene == "division") { masOtv[i / 2] = mas2 / mas; }
                if (scene == "pow") { masOtv[i / 2] = Math.Pow(mas2, mas); }
                if (scene == "sqrt") { masOtv[i / 2] = Math.Sqrt(mas2); }
            }
            mas2 = mas;
        }
    }

    public void ReStartCanvas()
    {
        Debug.Log(fl[1].text);
        // A second field that starts with 'V' or 'X' means the last press already graded the
        // round, so this press moves on instead.
        if (fl[1].text.Length == 0 || (fl[1].text[0] != 'V' && fl[1].text[0] != 'X'))
        {
            for (int i = 0; i < 6; i++)
            {
                // Compares the raw typed text with the answer's string form, so extra spaces or
                // leading zeros count as wrong.
                if (fl[i].text == Convert.ToString(masOtv[i]))
                {
                    fl[i].textComponent.color = new Color(0, 255, 0); fl[i].text = 'V' + Convert.ToString(masOtv[i]);
                    // Each problem adds or removes one point, so one round moves the score by -6
                    // to +6.
                    balls++;
                }
                else
                {
                    fl[i].textComponent.color = new Color(255, 0, 0); fl[i].text = "X " + Convert.ToString(masOtv[i]);
                    balls--;
                }
            }
            if (balls == 0)
            { text.color = new Color(255, 255, 255); }
            if (balls > 0)
            { text.color = new Color(0, 255, 0); }
            if (balls < 0)
            { text.color = new Color(255, 0, 0); }
            text.text = "Очки: " + balls + " / 6";
        }
        else
        {
            // Below six points the scene reloads with new problems while the static score carries
            // over, so points add up across rounds.
            if (balls < 6)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else
            {
                ok.SetActive(true);
                // Progress is saved per operation; mixed mode raises all four arithmetic counters
                // at once.
                switch (SceneManager.GetActiveScene().buildIndex)
                {
                    case 1: PlayerPrefs.SetInt("LVL+", PlayerPrefs.GetInt("LVL+") + 1); break;
                    case 2: PlayerPrefs.SetInt("LVL-", PlayerPrefs.GetInt("LVL-") + 1); break;
                    case 3: PlayerPrefs.SetInt("LVL*", PlayerPrefs.GetInt("LVL*") + 1); break;
                    case 4: PlayerPrefs.SetInt("LVL/", PlayerPrefs.GetInt("LVL/") + 1); break;
                    case 5: PlayerPrefs.SetInt("LVL+", PlayerPrefs.GetInt("LVL+") + 1);
                        PlayerPrefs.SetInt("LVL-", PlayerPrefs.GetInt("LVL-") + 1);
                        PlayerPrefs.SetInt("LVL*", PlayerPrefs.GetInt("LVL*") + 1);
                        PlayerPrefs.SetInt("LVL/", PlayerPrefs.GetInt("LVL/") + 1); break;
                    case 6: PlayerPrefs.SetInt("LVL^", PlayerPrefs.GetInt("LVL^") + 1); break;
                    case 7: PlayerPrefs.SetInt("LVLsqrt", PlayerPrefs.GetInt("LVLsqrt") + 1); break;
                }
            }
        }
    }
    /// <summary>
    /// Places one digit sprite: i % 2 picks the left or right operand column, 150 units apart, and
    /// i / 2 drops the row by 70 per problem; dX shifts the digit within its number.
    /// </summary>
    void GenerNumber(string numb_string, int i, float scale, int dX)
    {
        GameObject Number = new GameObject();
        Number.AddComponent<Image>();
        Number.GetComponent<Image>().sprite = Resources.Load<Sprite>(numb_string);
        Number.transform.localScale = new Vector3(scale, 0.5f, scale);
        Number.transform.position += new Vector3(dX + i % 2 * 150, 160 - (i / 2) * 70, -3);
        Number.transform.SetParent(canvas.transform, false);
    }
}
