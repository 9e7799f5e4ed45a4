/*
 * Runs each of the three MgQuadrant transforms, called by name through reflection, on a square
 * made by GenerMatrix(2). Afterwards all eight line sums must be equal and no cell above 100.
 * TimeMatrix must still have five zero cells, and its sorted nonzero cells must match those from
 * before.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class MagicSquareRules
{
    [Theory]
    [InlineData("Transponirt")]
    [InlineData("MirrorOX")]
    [InlineData("MirrorOY")]
    public void TransformKeepsTheSquareMagicAndItsShownNumbers(string transform)
    {
        MagicQuadrant.MgQuadrant square = new MagicQuadrant.MgQuadrant();
        square.GenerMatrix(2);
        int[] shown = square.TimeMatrix().Cast<int>().Where(cell => cell != 0).OrderBy(cell => cell).ToArray();
        typeof(MagicQuadrant.MgQuadrant).GetMethod(transform).Invoke(square, null);

        int[,] m = square.Allmatrix;
        List<int> sums = new List<int> { m[0, 0] + m[1, 1] + m[2, 2], m[0, 2] + m[1, 1] + m[2, 0] };
        for (int i = 0; i < 3; i++)
        {
            sums.Add(m[i, 0] + m[i, 1] + m[i, 2]);
            sums.Add(m[0, i] + m[1, i] + m[2, i]);
        }
        // A single distinct value means that all eight sums are equal.
        Assert.Single(sums.Distinct());
        Assert.True(m.Cast<int>().Max() <= 100);
        Assert.Equal(5, square.TimeMatrix().Cast<int>().Count(cell => cell == 0));
        Assert.Equal(shown, square.TimeMatrix().Cast<int>().Where(cell => cell != 0).OrderBy(cell => cell));
    }
}
