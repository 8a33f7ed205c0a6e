using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Xunit;

/// <summary>
/// The branches the examples rest on: small n in the factorials, short lists in QuickSort, and the
/// ends of the sequence state machines.
/// </summary>
public class BranchTests
{
  [Theory]
  [InlineData(0)]
  [InlineData(-3)]
  public void FactorialOfOneOrLessIsOne(int n)
  {
    Assert.Equal(1, new Program.Example.Factorial().Invoke(n));
    Assert.Equal(1, new Program.Example.FactorialByTail(new Program.Example.FactorialTail()).Invoke(n));
  }

  [Fact]
  public void QuickSortReturnsEmptyAndOneItemListsAsTheyAre()
  {
    FSharpList<int> empty = FSharpList<int>.Empty;
    FSharpList<int> one = FSharpList<int>.Cons(4, empty);
    Assert.Same(empty, new Program.Example.QuickSort().Invoke(empty));
    Assert.Same(one, new Program.Example.QuickSort().Invoke(one));
  }

  public static IEnumerable<object[]> Sequences()
  {
    // Squares ends in state 3, EvenSquarePairs in state 4.
    yield return new object[] { new Program.Example.Squares(0, null, 0, 0) };
    yield return new object[] { new Program.Example.EvenSquarePairs(0, null, 0, null) };
  }

  [Theory]
  [MemberData(nameof(Sequences))]
  public void SequenceRestartsAndStaysFinished(IEnumerable sequence)
  {
    List<object> first = sequence.Cast<object>().ToList();
    Assert.NotEmpty(first);
    Assert.Equal(first, sequence.Cast<object>().ToList());

    IEnumerator finished = sequence.GetEnumerator();
    while (finished.MoveNext())
    {
    }

    Assert.False(finished.MoveNext());
  }
}
