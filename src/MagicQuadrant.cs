/*
 * Builds a 3×3 magic square puzzle. A fixed square is shifted by a random constant, then randomly
 * transposed and mirrored. Some cells are drawn as digit sprites and the rest are left as input
 * fields to fill in. The nested MgQuadrant carries the values together with a mask of shown cells,
 * and each transformation moves both so they stay aligned. GenerMagicQuadrant, run from Start,
 * stores all nine values in masOtv in row-major order to match fl. Reset grades on the first press
 * and, on the next, reloads or records progress.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using System.Linq;

public class MagicQuadrant : MonoBehaviour
{
    /// <summary>
    /// Holds the square and its mask; each operation either changes both arrays in place or
    /// replaces both with new ones.
    /// </summary>
    public class MgQuadrant
    {
        /// <summary>
        /// Every row, column and diagonal of this starting square sums to 15.
        /// </summary>
        public int[,] Allmatrix = new int[3, 3] { { 2, 7, 6 }, { 9, 5, 1 }, { 4, 3, 8 } };//входные данные
        /// <summary>
        /// 1 marks a cell shown to the player and 0 a cell to fill in; four cells start shown.
        /// </summary>
        public int[,] NullMatrix = new int[3, 3] { { 1, 0, 1 }, { 0, 1, 0 }, { 0, 0, 1 } };//временные данные
        /// <summary>
        /// Multiplies values and mask cell by cell: hidden cells become 0 and shown cells keep
        /// their value, which is how GenerMagicQuadrant tells them apart.
        /// </summary>
        public int[,] TimeMatrix()//временные данные
        {
            int[,] TimeMatrixw = new int[3, 3];
            for (int i = 0; i < Allmatrix.GetLength(0); ++i)
            {
                for (int j = 0; j < Allmatrix.GetLength(1); ++j)
                {
                    TimeMatrixw[i, j] = Allmatrix[i, j] * NullMatrix[i, j];
                }
            }
            return TimeMatrixw;
        }
        /// <summary>
        /// Builds the transpose into new arrays. Each off-diagonal pair is written twice with the
        /// same values, so the final arrays are the transposes of both matrices.
        /// </summary>
        public void Transponirt()//транспанирование матрицы
        {
            int[,] TimeMatrixw = new int[3, 3];
            int[,] temped = new int[3, 3];
            for (int i = 0; i < Allmatrix.GetLength(0); ++i)
            {
                for (int j = 0; j < Allmatrix.GetLength(1); ++j)
                {
                    int rest = Allmatrix[i, j];
                    TimeMatrixw[i, j] = Allmatrix[j, i];
                    TimeMatrixw[j, i] = rest;

                    int temp = NullMatrix[i, j];
                    temped[i, j] = NullMatrix[j, i];
                    temped[j, i] = temp;
                }
            }
            Allmatrix = TimeMatrixw;
            NullMatrix = temped;
        }
        /// <summary>
        /// Swaps rows 0 and 2 along the first index, in the mask as well.
        /// </summary>
        public void MirrorOY()//отображение по ОУ
        {
            for (int i = 0; i < Allmatrix.GetLength(0); ++i)
            {
                int temp = Allmatrix[0, i];
                Allmatrix[0, i] = Allmatrix[2, i];
                Allmatrix[2, i] = temp;

                int temp2 = NullMatrix[0, i];
                NullMatrix[0, i] = NullMatrix[2, i];
                NullMatrix[2, i] = temp2;
            }
        }
        /// <summary>
        /// Swaps columns 0 and 2, in the mask as well.
        /// </summary>
        public void MirrorOX()//отображение по ОХ
        {
            for (int i = 0; i < Allmatrix.GetLength(0); ++i)
            {
                int temp = Allmatrix[i, 0];
                Allmatrix[i, 0] = Allmatrix[i, 2];
                Allmatrix[i, 2] = temp;

                int temp2 = NullMatrix[i, 0];
                NullMatrix[i, 0] = NullMatrix[i, 2];
                NullMatrix[i, 2] = temp2;
            }
        }
        /// <summary>
        /// Adding one constant to every cell keeps all line sums equal, each rising by three times
        /// the constant.
        /// </summary>
        public void GenerMatrix(int lvl)//расширение уровня сложности магического квадрата
        {
            // maxim ends as the largest cell, which is 9 for the starting square.
            int maxim = 0;
            float increase = 0;
            IEnumerable<int> allElements = Allmatrix.Cast<int>();
            foreach (int element in allElements)
                maxim = Math.Max(maxim, element);
            // Redraws until the largest cell after the shift stays within 10^lvl; lvl 2 allows an
            // increase up to 91, so no cell goes above 100.
            do
            {
                increase = UnityEngine.Random.Range(0, (float)Math.Pow(10, lvl)); 
            } while(increase + maxim > Math.Pow(10,lvl));
            // The float is truncated when added, so lvl 1 gives an increase of 0 or 1.
            for (int i = 0; i < Allmatrix.GetLength(0); ++i)
            {
                for (int j = 0; j < Allmatrix.GetLength(1); ++j)
                { Allmatrix[i, j] += (int)increase; }
            }
        }
    }
    /// <summary>
    /// Holds the full solution in row-major order, with each index matching fl.
    /// </summary>
    int[] masOtv = new int[9];
    public GameObject fon1, fon2, fon3, ok;
    /// <summary>
    /// Static score kept across reloads; ActivLvl sets it back to 0.
    /// </summary>
    public static int ballsQuadrant = 0;
    public Text text;
    public GameObject canvas;
    public InputField[] fl;
    public void GenerMagicQuadrant()
    {
        // Shows the background that matches the current difficulty.
        if (ActiveTtainingsLvl.difficulty == 1)
        { fon1.SetActive(true); fon2.SetActive(false); fon3.SetActive(false); }
        else if (ActiveTtainingsLvl.difficulty == 2)
        { fon1.SetActive(false); fon2.SetActive(true); fon3.SetActive(false); }
        else if (ActiveTtainingsLvl.difficulty == 3)
        { fon1.SetActive(false); fon2.SetActive(false); fon3.SetActive(true); }
        MgQuadrant mgQuadrant = new MgQuadrant();
        mgQuadrant.GenerMatrix(ActiveTtainingsLvl.difficulty);
        text.text = "Очки: " + ballsQuadrant + " / 6";
        // Three coin flips decide whether transpose, mirror-X and mirror-Y are applied, and random
        // picks one of six orders. Each of these moves is a symmetry of the square, so all lines
        // still sum equally.
        bool tr = UnityEngine.Random.Range(0, 2) == 1 ? true: false;//0 - false  1 - true
        bool ox = UnityEngine.Random.Range(0, 2) == 1 ? true: false;
        bool oy = UnityEngine.Random.Range(0, 2) == 1 ? true: false;
        int random = UnityEngine.Random.Range(0, 6);
        switch (random)
        {
            case 0: if (tr == true) { mgQuadrant.Transponirt(); }
                    if (ox == true) { mgQuadrant.MirrorOX(); }
                    if (oy == true) { mgQuadrant.MirrorOY(); } break;
            case 1: if (tr == true) { mgQuadrant.Transponirt(); }
                    if (oy == true) { mgQuadrant.MirrorOY(); }
                    if (ox == true) { mgQuadrant.MirrorOX(); } break;
            case 2: if (ox == true) { mgQuadrant.MirrorOX(); }
                    if (tr == true) { mgQuadrant.Transponirt(); }
                    if (oy == true) { mgQuadrant.MirrorOY(); } break;
            case 3: if (ox == true) { mgQuadrant.MirrorOX(); }
                    if (oy == true) { mgQuadrant.MirrorOY(); }
                    if (tr == true) { mgQuadrant.Transponirt(); } break;
            case 4: if (oy == true) { mgQuadrant.MirrorOY(); }
                    if (ox == true) { mgQuadrant.MirrorOX(); }
                    if (tr == true) { mgQuadrant.Transponirt(); } break;
            case 5: if (oy == true) { mgQuadrant.MirrorOY(); }
                    if (tr == true) { mgQuadrant.Transponirt(); }
                    if (ox == true) { mgQuadrant.MirrorOX(); } break;
        }
        // Non-zero entries are the cells to display; hidden cells are 0 here.
        int[,] MassSum = mgQuadrant.TimeMatrix();
        int r = 0;
        for (int i = 0; i < MassSum.GetLength(0); ++i)
        {
            for (int j = 0; j < MassSum.GetLength(0); ++j)
            {
                if (MassSum[i, j] != 0)
                {
                    // A shown cell gets digit sprites in place of its input field, so only hidden
                    // cells can be answered.
                    fl[r].gameObject.SetActive(false);
                    // Splits the value into one to three digits with a shrinking scale; 47 draws
                    // "4" at -40 and "7" at +20.
                    if (MassSum[i, j] < 10)
                    {
                        GenerNumber(i,j,MassSum[i, j], Convert.ToString(ActiveTtainingsLvl.difficulty), 0.5f, 0);
                    }
                    else if (MassSum[i, j] >= 10 && MassSum[i, j] < 100)
                    {
                        GenerNumber(i, j, MassSum[i, j] / 10, Convert.ToString(ActiveTtainingsLvl.difficulty), 0.4f, -40);
                        GenerNumber(i, j, MassSum[i, j] % 10, Convert.ToString(ActiveTtainingsLvl.difficulty), 0.4f, 20);
                    }
                    else if (MassSum[i, j] >= 100 && MassSum[i, j] < 1000)
                    {
                        GenerNumber(i, j, MassSum[i, j] / 100, Convert.ToString(ActiveTtainingsLvl.difficulty), 0.35f, -40);
                        GenerNumber(i, j, ((MassSum[i, j] / 10) % 10), Convert.ToString(ActiveTtainingsLvl.difficulty), 0.35f, 0);
                        GenerNumber(i, j, ((MassSum[i, j] % 100) % 10), Convert.ToString(ActiveTtainingsLvl.difficulty), 0.35f, 40);
                    }
                }
                // Every cell's answer is stored, shown or not, so r stays equal to the field
                // index.
                masOtv[r] = mgQuadrant.Allmatrix[i, j];
                r++;
            }
        }
    }
    /// <summary>
    /// The sprite name joins the digit and the difficulty, so digit 4 at difficulty 2 loads "4_2".
    /// Cell (0,0) lands at (-150, 150) and the centre at (0, 0), 150 units apart.
    /// </summary>
    void GenerNumber(int i, int j, int number, string difficulty, float scale, int dX)
    {
        GameObject Number = new GameObject();
        Number.AddComponent<Image>();
        Number.GetComponent<Image>().sprite = Resources.Load<Sprite>(Convert.ToString(number) + '_' +difficulty);
        Debug.Log(Convert.ToString(number) + '_' + difficulty + "   !!!");
        Number.transform.localScale = new Vector3(scale, 0.5f, scale);
        Number.transform.position += new Vector3(150 * j - 150 + dX, -150 * i + 150);
        Number.transform.SetParent(canvas.transform, false);
    }
    public void Reset()
    {
        // Any of the first three fields reading exactly "V" or "X" means the previous press
        // already graded the round.
        if (fl[0].text == "V" || fl[0].text == "X" || fl[1].text == "V" || fl[1].text == "X" || fl[2].text == "V" || fl[2].text == "X")
        {
            // Under six points, reload for a new square and keep the score; otherwise show ok and
            // raise the magic square counter.
            if (ballsQuadrant < 6)
            {
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
            else
            {
                ok.SetActive(true);
                PlayerPrefs.SetInt("LVL#", PlayerPrefs.GetInt("LVL#") + 1);
            }
        }
        else
        {
            int j = 0;
            // j counts every field, including hidden ones, so it stays aligned with masOtv.
            foreach (InputField flx in fl)
            {
                if (flx.gameObject.active == true)
                {
                    if (flx.text == Convert.ToString(masOtv[j]))
                    {
                        flx.textComponent.color = new Color(0, 255, 0); flx.text = "V";
                        ballsQuadrant++;
                    }
                    else
                    {
                        flx.textComponent.color = new Color(255, 0, 0); flx.text = "X";
                        ballsQuadrant--;
                    }
                }
                j++;
            }
            if (ballsQuadrant == 0)
            { text.color = new Color(255, 255, 255); }
            if (ballsQuadrant > 0)
            { text.color = new Color(0, 255, 0); }
            if (ballsQuadrant < 0)
            { text.color = new Color(255, 0, 0); }
            text.text = "Очки: " + ballsQuadrant + " / 6";
        }
    }
    void Start()
    {
        GenerMagicQuadrant();
    }
}
