/*
 * Runs Program.Main once, keeps everything it wrote to the console as an array of lines, and
 * checks that each example's expected lines appear together and in order. Every theory case reads
 * the same shared lines, finds the first expected line, and compares the block that starts there.
 */
using System;
using System.IO;
using Xunit;

/// <summary>
/// Runs Program.Main once with the console captured, and checks the lines each example prints.
/// </summary>
public class MainTests
{
  /// <summary>
  /// Lazy runs the factory on the first read of Value and reuses the result, so Main runs once for
  /// all cases; the default thread-safe mode keeps that true when cases run in parallel.
  /// </summary>
  private static readonly Lazy<string[]> Lines = new Lazy<string[]>(() =>
  {
    TextWriter console = Console.Out;
    StringWriter output = new StringWriter();
    Console.SetOut(output);
    try
    {
      Program.Main(new string[0]);
    }
    finally
    {
      // Restoring in finally returns the original writer even if Main throws, so the console is
      // not left redirected for other tests.
      Console.SetOut(console);
    }

    // StringWriter's default NewLine is Environment.NewLine, so WriteLine output splits cleanly; a
    // trailing newline leaves an empty last entry.
    return output.ToString().Split(Environment.NewLine);
  });

  [Theory]
  [InlineData("pair selectors", "FirstOfPair: 1", "SecondOfPair: \"a\"")]
  [InlineData("adding two numbers", "AddPair: 5", "AddPair2: 5", "AddInts: 5", "AddInts2: 5", "AddDoubles: 3.75", "AddDoubles2: 3.75")]
  [InlineData("powers", "Powers: (3, 9, 27)", "Powers2: (3, 9, 27)")]
  [InlineData("factorials", "Factorial: 120", "FactorialRec: 120", "FactorialByTail: 120")]
  [InlineData("printing loops", "1 - (+1) 2", "2 - (+1) 3", "3 - (+1) 4", "4 - (^2) 16", "5 - (^2) 25", "6 - (^2) 36", "7 - (^3) 343", "8 - (^3) 512", "9 - (^3) 729", "10 - (^3) 1000")]
  [InlineData("sums of three", "SumTriple: 6", "SumTriple2: 6", "SumTriple3: 6", "SumCurried: 6", "SumCurried2: 6", "SumCurried3: 6", "SumCurried4: 6", "SumCurriedPair: 6")]
  [InlineData("partial application", "PartialSum: 7")]
  [InlineData("sine", "Sine: 1.0")]
  [InlineData("closure over a value", "AddContext: 15")]
  [InlineData("functions as arguments", "ApplyTupled: 5", "ApplyCurried: 2")]
  [InlineData("labelled line", "LabelFirstArg: the answer is 42")]
  [InlineData("sequences", "Squares: [1; 4; 9; 16; 25]", "Squares2: [1; 4; 9; 16; 25]", "SquarePairs: [(1, 1); (2, 4); (3, 9); (4, 16); (5, 25)]", "SquarePairs2: [(1, 1); (2, 4); (3, 9); (4, 16); (5, 25)]", "EvenSquarePairs: [(2, 4); (4, 16); (6, 36); (8, 64); (10, 100)]")]
  [InlineData("recursion on a list", "IncrementList: [2; 3; 4]", "IncrementList2: [2; 3; 4]")]
  [InlineData("list pipelines", "GreaterThanTwo, LessThanFive: [3; 4]", "IsEven: [2; 4; 6]", "IsEven2: [2; 4; 6]", "AtLeastThree: [3; 4; 5]", "ToSquarePair: [(1, 1); (2, 4); (3, 9)]", "Square, SumFolder: 14", "Increment: [2; 3; 4]", "Increment2: [2; 3; 4]", "Increment3: [2; 3; 4]")]
  [InlineData("composing list functions", "SortList: [1; 2; 3]", "ComposeLists: [2; 4]")]
  [InlineData("quicksort", "QuickSort: [1; 3; 3; 5]")]
  [InlineData("generic pairs", "MakePair: (1, \"a\")", "MakeSamePair: (1, 2)", "AddHundred: (\"a\", 101.5)")]
  [InlineData("generic apply", "SumGenericInts: 5", "SumGenericDoubles: 3.75", "SumGenericStrings: \"abcd\"")]
  [InlineData("three-argument line", "ReportFirstArg: 7 2.5 items")]
  public void ExamplePrintsItsResults(string example, params string[] expected)
  {
    // Only the first match counts. For "quicksort", start is the index of "QuickSort: [1; 3; 3;
    // 5]" and the slice is that single line; if too few lines remain after start, the range throws
    // instead of failing Assert.Equal.
    int start = Array.IndexOf(Lines.Value, expected[0]);
    Assert.True(start >= 0, example + " printed no line " + expected[0]);
    Assert.Equal(expected, Lines.Value[start..(start + expected.Length)]);
  }
}
