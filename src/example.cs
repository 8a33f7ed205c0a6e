/*
 * Builds small F# function values as closure classes deriving from FSharpFunc, FSharpTypeFunc or
 * GeneratedSequenceBase, and Main runs each one and prints the results through F# printf. Generic
 * helpers are reached in stages: each Specialize call on an FSharpTypeFunc fixes one type argument
 * and returns the next stage, and the last stage is an FSharpFunc that can be invoked. Curried
 * printers come from PrintFormatLine and are wrapped one argument at a time by the FirstArg,
 * SecondArg and ThirdArg classes. Three loop closures pass their final value along a chain. The
 * sequence classes are state machines driven by their pc field.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

/// <summary>
/// Holds the example closures in Example and the entry point that runs them; Show prints most of
/// the labelled results, while the loops and the label and report printers write their own lines.
/// </summary>
public static class Program
{
  /// <summary>
  /// Every nested type is internal and serializable, and its instances hold only the values passed
  /// to their constructors, so each example can be built fresh wherever it is used.
  /// </summary>
  public static class Example
  {
    /// <summary>
    /// First stage of a generic function that returns the first item of a pair.
    /// Specialize&lt;T1&gt; fixes the first type and returns a stage that still waits for the
    /// second. Main casts the result of each Specialize call, so the type arguments used there must
    /// match the cast exactly, or an InvalidCastException follows.
    /// </summary>
    [Serializable]
    internal class FirstOfPair : FSharpTypeFunc
    {
      internal FirstOfPair()
      {
      }

      /// <summary>
      /// The new stage keeps this object as root, so every later stage can still reach the first
      /// one.
      /// </summary>
      public override sealed object Specialize<T1>()
      {
        return new Example.FirstOfPairSpecialized<T1>(this);
      }
    }

    /// <summary>
    /// Second stage, with T1 fixed. Specialize&lt;T2&gt; closes over both types and yields the
    /// function that can be invoked.
    /// </summary>
    [Serializable]
    internal class FirstOfPairSpecialized<T1> : FSharpTypeFunc
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.FirstOfPair root;

      [DebuggerNonUserCode]
      internal FirstOfPairSpecialized(Example.FirstOfPair root)
      {
        this.root = root;
      }

      [DebuggerNonUserCode]
      public override sealed object Specialize<T2>()
      {
        // Passing this as parent lets FirstOfPairFunc reach the stage that fixed T1, alongside the
        // root.
        return new Example.FirstOfPairFunc<T1, T2>(this.root, this);
      }
    }

    /// <summary>
    /// Fully specialized function from Tuple&lt;T1, T2&gt; to T1. With Main's (1, "a") it returns
    /// 1.
    /// </summary>
    [Serializable]
    internal class FirstOfPairFunc<T1, T2> : FSharpFunc<Tuple<T1, T2>, T1>
    {
      /// <summary>
      /// root and parent link back to the two stages that built this object. Invoke reads neither
      /// of them, so its result depends only on the tuple it gets.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.FirstOfPair root;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.FirstOfPairSpecialized<T1> parent;

      [DebuggerNonUserCode]
      internal FirstOfPairFunc(Example.FirstOfPair root, Example.FirstOfPairSpecialized<T1> parent)
      {
        this.root = root;
        this.parent = parent;
      }

      [DebuggerNonUserCode]
      public override T1 Invoke(Tuple<T1, T2> tupledArg)
      {
        // A null tuple throws NullReferenceException here, because nothing checks the argument
        // before Item1 is read.
        return tupledArg.Item1;
      }
    }

    /// <summary>
    /// Same three-stage shape as FirstOfPair, but the last stage returns the second item of the
    /// pair. With (1, "a") the result is "a".
    /// </summary>
    [Serializable]
    internal class SecondOfPair : FSharpTypeFunc
    {
      internal SecondOfPair()
      {
      }

      public override sealed object Specialize<T1>()
      {
        return new Example.SecondOfPairSpecialized<T1>(this);
      }
    }

    [Serializable]
    internal class SecondOfPairSpecialized<T1> : FSharpTypeFunc
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.SecondOfPair root;

      [DebuggerNonUserCode]
      internal SecondOfPairSpecialized(Example.SecondOfPair root)
      {
        this.root = root;
      }

      [DebuggerNonUserCode]
      public override sealed object Specialize<T2>()
      {
        // The final stage needs both T1 and T2, because its input type is Tuple<T1, T2> and its
        // result type is T2.
        return new Example.SecondOfPairFunc<T1, T2>(this.root, this);
      }
    }

    [Serializable]
    internal class SecondOfPairFunc<T1, T2> : FSharpFunc<Tuple<T1, T2>, T2>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.SecondOfPair root;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.SecondOfPairSpecialized<T1> parent;

      [DebuggerNonUserCode]
      internal SecondOfPairFunc(Example.SecondOfPair root, Example.SecondOfPairSpecialized<T1> parent)
      {
        this.root = root;
        this.parent = parent;
      }

      [DebuggerNonUserCode]
      public override T2 Invoke(Tuple<T1, T2> tupledArg)
      {
        return tupledArg.Item2;
      }
    }

    /// <summary>
    /// Adds the two ints of a pair. Unless the code is built in a checked context, C# addition
    /// wraps on overflow, so int.MaxValue + 1 gives int.MinValue rather than throwing.
    /// </summary>
    [Serializable]
    internal class AddPair : FSharpFunc<Tuple<int, int>, int>
    {
      internal AddPair()
      {
      }

      public override int Invoke(Tuple<int, int> tupledArg)
      {
        int x = tupledArg.Item1;
        int y = tupledArg.Item2;
        int r = x + y;
        return r;
      }
    }

    /// <summary>
    /// Gives the same sum as AddPair without the named local. Main passes (2, 3) to both, and each
    /// prints 5.
    /// </summary>
    [Serializable]
    internal class AddPair2 : FSharpFunc<Tuple<int, int>, int>
    {
      internal AddPair2()
      {
      }

      public override int Invoke(Tuple<int, int> tupledArg)
      {
        int x = tupledArg.Item1;
        int y = tupledArg.Item2;
        return x + y;
      }
    }

    /// <summary>
    /// Maps x to (x, x squared, x cubed). The cube overflows int once the size of x passes 1290:
    /// 1290 cubed is 2146689000, but 1291 cubed would be 2151685171, which is past int.MaxValue.
    /// For 3 the result is (3, 9, 27).
    /// </summary>
    [Serializable]
    internal class Powers : FSharpFunc<int, Tuple<int, int, int>>
    {
      internal Powers()
      {
      }

      public override Tuple<int, int, int> Invoke(int x)
      {
        int x2pow = x * x;
        int x3pow = x * x * x;
        return new Tuple<int, int, int>(x, x2pow, x3pow);
      }
    }

    /// <summary>
    /// Gives the same triple as Powers, computed inline without locals.
    /// </summary>
    [Serializable]
    internal class Powers2 : FSharpFunc<int, Tuple<int, int, int>>
    {
      internal Powers2()
      {
      }

      public override Tuple<int, int, int> Invoke(int x)
      {
        return new Tuple<int, int, int>(x, x * x, x * x * x);
      }
    }

    /// <summary>
    /// Recursive factorial that calls its own Invoke. Any n of 1 or below, including 0 and
    /// negatives, gives 1. The recursion is n levels deep. The int product overflows after 12!,
    /// since 12! is 479001600 and fits, but 13! is 6227020800 and does not. For 5 it computes 5 * 4
    /// * 3 * 2 * 1 = 120.
    /// </summary>
    [Serializable]
    internal class Factorial : FSharpFunc<int, int>
    {
      internal Factorial()
      {
      }

      public override int Invoke(int n)
      {
        if (n <= 1)
        {
          return 1;
        }

        return n * this.Invoke(n - 1);
      }
    }

    /// <summary>
    /// Holds the printer after its first int has been applied. Invoke passes the second int on, and
    /// that second application is the one that writes the line.
    /// </summary>
    [Serializable]
    internal class PlusOneSecondArg : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst;

      [DebuggerNonUserCode]
      internal PlusOneSecondArg(FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst)
      {
        this.printerAfterFirst = printerAfterFirst;
      }

      [DebuggerNonUserCode]
      public override Microsoft.FSharp.Core.Unit Invoke(int value)
      {
        return this.printerAfterFirst.Invoke(value);
      }
    }

    /// <summary>
    /// Applies the first argument to the curried printer and returns a PlusOneSecondArg around the
    /// partial result. This class derives from the one-argument FSharpFunc, so
    /// FSharpFunc.InvokeFast applies the two ints one at a time: first Invoke(x), then Invoke on
    /// the returned wrapper.
    /// </summary>
    [Serializable]
    internal class PlusOneFirstArg : FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer;

      [DebuggerNonUserCode]
      internal PlusOneFirstArg(FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer)
      {
        this.printer = printer;
      }

      [DebuggerNonUserCode]
      public override FSharpFunc<int, Microsoft.FSharp.Core.Unit> Invoke(int value)
      {
        FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst = this.printer.Invoke(value);
        return new Example.PlusOneSecondArg(printerAfterFirst);
      }
    }

    [Serializable]
    internal class PlusOneLoop : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// Receives the first value past 3. In Main it is a SquareLoop. If it were null, Invoke would
      /// throw a NullReferenceException as soon as the loop ended.
      /// </summary>
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> nextLoop;

      internal PlusOneLoop(FSharpFunc<int, Microsoft.FSharp.Core.Unit> nextLoop)
      {
        this.nextLoop = nextLoop;
      }

      /// <summary>
      /// Prints one line per step, showing x and x + 1, until the next value exceeds 3. After that
      /// it passes that value (4 when the start is 3 or below) to nextLoop. For any start, at least
      /// one line is printed.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(int x)
      {
        while (true)
        {
          // The printer is rebuilt from the format string on every pass. Its two %i specifiers
          // line up with the two int arguments in the printer's curried type.
          FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatLine<FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Tuple<int, int>>("%i - (+1) %i"));
          // For x = 2 this writes 2 - (+1) 3. The second argument is computed separately from next
          // below, but it has the same value.
          Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<Microsoft.FSharp.Core.Unit>(new Example.PlusOneFirstArg(printer), x, x + 1);
          int next = x + 1;
          // The loop exits after printing for 3, so starting from 1 prints 1 2, 2 3 and 3 4, and
          // then calls nextLoop with 4.
          if (next > 3)
          {
            return this.nextLoop.Invoke(next);
          }

          x = next;
        }
      }
    }

    /// <summary>
    /// Same role as PlusOneSecondArg for the squares printer: it passes the second int on, and that
    /// call writes the line.
    /// </summary>
    [Serializable]
    internal class SquareSecondArg : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst;

      [DebuggerNonUserCode]
      internal SquareSecondArg(FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst)
      {
        this.printerAfterFirst = printerAfterFirst;
      }

      [DebuggerNonUserCode]
      public override Microsoft.FSharp.Core.Unit Invoke(int value)
      {
        return this.printerAfterFirst.Invoke(value);
      }
    }

    /// <summary>
    /// Applies x to the squares printer and wraps the partial result, so InvokeFast can apply x
    /// squared next.
    /// </summary>
    [Serializable]
    internal class SquareFirstArg : FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer;

      [DebuggerNonUserCode]
      internal SquareFirstArg(FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer)
      {
        this.printer = printer;
      }

      [DebuggerNonUserCode]
      public override FSharpFunc<int, Microsoft.FSharp.Core.Unit> Invoke(int value)
      {
        FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst = this.printer.Invoke(value);
        return new Example.SquareSecondArg(printerAfterFirst);
      }
    }

    [Serializable]
    internal class SquareLoop : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      /// <summary>
      /// In Main this is the CubeLoop. It receives 7 after this loop, started at 4 by PlusOneLoop,
      /// has printed 4, 5 and 6.
      /// </summary>
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> nextLoop;

      internal SquareLoop(FSharpFunc<int, Microsoft.FSharp.Core.Unit> nextLoop)
      {
        this.nextLoop = nextLoop;
      }

      /// <summary>
      /// Prints x and x squared for each x until the next value exceeds 6, then passes that value
      /// to nextLoop. Starting from 1, it prints up to "6 - (^2) 36" and calls nextLoop with 7.
      /// </summary>
      public override Microsoft.FSharp.Core.Unit Invoke(int x)
      {
        while (true)
        {
          FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatLine<FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Tuple<int, int>>("%i - (^2) %i"));
          // The second argument is x * x, so the line for 5 reads 5 - (^2) 25. A start above 6
          // still prints one line before x + 1 is handed on.
          Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<Microsoft.FSharp.Core.Unit>(new Example.SquareFirstArg(printer), x, x * x);
          int next = x + 1;
          if (next > 6)
          {
            return this.nextLoop.Invoke(next);
          }

          x = next;
        }
      }
    }

    /// <summary>
    /// Last wrapper of the cubes printer: applying the second int writes the line.
    /// </summary>
    [Serializable]
    internal class CubeSecondArg : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst;

      [DebuggerNonUserCode]
      internal CubeSecondArg(FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst)
      {
        this.printerAfterFirst = printerAfterFirst;
      }

      [DebuggerNonUserCode]
      public override Microsoft.FSharp.Core.Unit Invoke(int value)
      {
        return this.printerAfterFirst.Invoke(value);
      }
    }

    /// <summary>
    /// Applies x to the cubes printer and wraps what is left for the cube argument.
    /// </summary>
    [Serializable]
    internal class CubeFirstArg : FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer;

      [DebuggerNonUserCode]
      internal CubeFirstArg(FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer)
      {
        this.printer = printer;
      }

      [DebuggerNonUserCode]
      public override FSharpFunc<int, Microsoft.FSharp.Core.Unit> Invoke(int value)
      {
        FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst = this.printer.Invoke(value);
        return new Example.CubeSecondArg(printerAfterFirst);
      }
    }

    /// <summary>
    /// Last link of the loop chain, with no successor. It prints x and x cubed up to 10 and then
    /// returns.
    /// </summary>
    [Serializable]
    internal class CubeLoop : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      internal CubeLoop()
      {
      }

      public override Microsoft.FSharp.Core.Unit Invoke(int x)
      {
        while (true)
        {
          FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatLine<FSharpFunc<int, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>(new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Tuple<int, int>>("%i - (^3) %i"));
          // Started at 7 from Main, it prints 7 - (^3) 343, 8 - (^3) 512, 9 - (^3) 729 and 10 -
          // (^3) 1000.
          Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<Microsoft.FSharp.Core.Unit>(new Example.CubeFirstArg(printer), x, x * x * x);
          int next = x + 1;
          // Unlike the other loops, the test keeps going while next is 10 or less. A start above
          // 10 prints that one value and stops.
          if (next <= 10)
          {
            x = next;
            continue;
          }

          break;
        }

        // At run time the F# unit value is represented by null, so returning null here returns
        // unit.
        return null;
      }
    }

    /// <summary>
    /// Factorial that recurses through the factorial field instead of calling itself directly, so
    /// its result depends on what the field holds. Main sets the field to the instance itself. If
    /// the field stayed null, any n above 1 would throw NullReferenceException, while n of 1 or
    /// below would still return 1.
    /// </summary>
    [Serializable]
    internal class FactorialRec : FSharpFunc<int, int>
    {
      public FSharpFunc<int, int> factorial;

      internal FactorialRec(FSharpFunc<int, int> factorial)
      {
        this.factorial = factorial;
      }

      public override int Invoke(int n)
      {
        if (n <= 1)
        {
          return 1;
        }

        return n * this.factorial.Invoke(n - 1);
      }
    }

    /// <summary>
    /// Takes (n, acc) and returns acc times every integer from n down to 2. The loop takes the
    /// place of a self-call, so stack use stays the same for any n, though the int product still
    /// overflows past 12!.
    /// </summary>
    [Serializable]
    internal class FactorialTail : FSharpFunc<Tuple<int, int>, int>
    {
      internal FactorialTail()
      {
      }

      public override int Invoke(Tuple<int, int> tupledArg)
      {
        while (true)
        {
          int n = tupledArg.Item1;
          int acc = tupledArg.Item2;
          if (n > 1)
          {
            // Each pass moves one factor into the accumulator. From (5, 1) the pairs run (4, 5),
            // (3, 20), (2, 60), (1, 120), and 120 is returned.
            tupledArg = new Tuple<int, int>(n - 1, n * acc);
            continue;
          }

          // For n of 1 or less the accumulator comes back unchanged, so (0, 1) and (-3, 1) both
          // give 1.
          return acc;
        }
      }
    }

    /// <summary>
    /// Starts the tail form with an accumulator of 1, which leaves the product unchanged. Any other
    /// starting value would scale the result by that value.
    /// </summary>
    [Serializable]
    internal class FactorialByTail : FSharpFunc<int, int>
    {
      public FSharpFunc<Tuple<int, int>, int> fact_tr;

      internal FactorialByTail(FSharpFunc<Tuple<int, int>, int> fact_tr)
      {
        this.fact_tr = fact_tr;
      }

      public override int Invoke(int n)
      {
        return this.fact_tr.Invoke(new Tuple<int, int>(n, 1));
      }
    }

    /// <summary>
    /// Sums the three ints of a tuple. Main passes (1, 2, 3) and gets 6, and SumTriple2 and
    /// SumTriple3 compute the same result.
    /// </summary>
    [Serializable]
    internal class SumTriple : FSharpFunc<Tuple<int, int, int>, int>
    {
      internal SumTriple()
      {
      }

      public override int Invoke(Tuple<int, int, int> tupledArg)
      {
        int a = tupledArg.Item1;
        int b = tupledArg.Item2;
        int c = tupledArg.Item3;
        int r = a + b + c;
        return r;
      }
    }

    /// <summary>
    /// Two-argument optimized closure whose second argument is itself a pair. FSharpFunc.InvokeFast
    /// with two arguments reaches this Invoke(a, pair) in one call, so with 1 and (2, 3) it returns
    /// 6.
    /// </summary>
    [Serializable]
    internal class SumCurriedPair : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, Tuple<int, int>, int>
    {
      internal SumCurriedPair()
      {
      }

      public override int Invoke(int a, Tuple<int, int> tupledArg)
      {
        int b = tupledArg.Item1;
        int c = tupledArg.Item2;
        int r = a + b + c;
        return r;
      }
    }

    /// <summary>
    /// Derives from the three-argument optimized closure, so InvokeFast(f, 1, 2, 3) reaches
    /// Invoke(a, b, c) in one call and returns 6. Main also passes this class to PartialSum as its
    /// sum.
    /// </summary>
    [Serializable]
    internal class SumCurried : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, int, int>
    {
      internal SumCurried()
      {
      }

      public override int Invoke(int a, int b, int c)
      {
        int r = a + b + c;
        return r;
      }
    }

    [Serializable]
    internal class SumTriple2 : FSharpFunc<Tuple<int, int, int>, int>
    {
      internal SumTriple2()
      {
      }

      public override int Invoke(Tuple<int, int, int> tupledArg)
      {
        int a = tupledArg.Item1;
        int b = tupledArg.Item2;
        int c = tupledArg.Item3;
        int r = a + b + c;
        return r;
      }
    }

    /// <summary>
    /// Adding 0 leaves the int sum unchanged, so its results match SumCurried.
    /// </summary>
    [Serializable]
    internal class SumCurried2 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, int, int>
    {
      internal SumCurried2()
      {
      }

      public override int Invoke(int a, int b, int c)
      {
        return a + b + c + 0;
      }
    }

    /// <summary>
    /// Same body as SumCurried2; for 1, 2 and 3 it also returns 6.
    /// </summary>
    [Serializable]
    internal class SumCurried3 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, int, int>
    {
      internal SumCurried3()
      {
      }

      public override int Invoke(int a, int b, int c)
      {
        return a + b + c + 0;
      }
    }

    [Serializable]
    internal class PartialSum : FSharpFunc<int, int>
    {
      public FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, int>>> sum;

      internal PartialSum(FSharpFunc<int, FSharpFunc<int, FSharpFunc<int, int>>> sum)
      {
        this.sum = sum;
      }

      public override int Invoke(int a)
      {
        // This fixes the first two arguments as 1 and 2 and supplies a last, so sum must take
        // three curried ints. With a sum of three, 4 gives 7.
        return Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<int, int>(this.sum, 1, 2, a);
      }
    }

    /// <summary>
    /// The angle is in radians, as Math.Sin expects. Main passes pi over 2, which gives 1 within
    /// floating-point rounding.
    /// </summary>
    [Serializable]
    internal class Sine : FSharpFunc<double, double>
    {
      internal Sine()
      {
      }

      public override double Invoke(double angle)
      {
        return Math.Sin(angle);
      }
    }

    [Serializable]
    internal class SumTriple3 : FSharpFunc<Tuple<int, int, int>, int>
    {
      internal SumTriple3()
      {
      }

      public override int Invoke(Tuple<int, int, int> tupledArg)
      {
        int a = tupledArg.Item1;
        int b = tupledArg.Item2;
        int c = tupledArg.Item3;
        int r = a + b + c;
        return r;
      }
    }

    /// <summary>
    /// Three-argument optimized closure, like SumCurried, reached through InvokeFast in one call.
    /// </summary>
    [Serializable]
    internal class SumCurried4 : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, int, int>
    {
      internal SumCurried4()
      {
      }

      public override int Invoke(int a, int b, int c)
      {
        int r = a + b + c;
        return r;
      }
    }

    [Serializable]
    internal class AddContext : FSharpFunc<int, int>
    {
      /// <summary>
      /// Captured once by the constructor. Invoke never changes it, so every call adds the same
      /// amount.
      /// </summary>
      public int context;

      internal AddContext(int context)
      {
        this.context = context;
      }

      public override int Invoke(int x)
      {
        // context is fixed when the closure is built. For example, with context = 10, x = 5
        // gives 15.
        return context + x;
      }
    }

    /// <summary>
    /// Takes two ints and a pair function, packs the ints into a new pair in their given order, and
    /// returns what the function gives. With (2, 3, AddPairTupled) it returns 5.
    /// </summary>
    [Serializable]
    internal class ApplyTupled : FSharpFunc<Tuple<int, int, FSharpFunc<Tuple<int, int>, int>>, int>
    {
      internal ApplyTupled()
      {
      }

      public override int Invoke(Tuple<int, int, FSharpFunc<Tuple<int, int>, int>> tupledArg)
      {
        int a = tupledArg.Item1;
        int b = tupledArg.Item2;
        FSharpFunc<Tuple<int, int>, int> f2 = tupledArg.Item3;
        Tuple<int, int> pair = new Tuple<int, int>(a, b);
        // If the third item is null, this call throws NullReferenceException.
        int r = f2.Invoke(pair);
        return r;
      }
    }

    /// <summary>
    /// The tupled adder that Main passes to ApplyTupled. It takes both ints as one pair.
    /// </summary>
    [Serializable]
    internal class AddPairTupled : FSharpFunc<Tuple<int, int>, int>
    {
      internal AddPairTupled()
      {
      }

      public override int Invoke(Tuple<int, int> tupledArg)
      {
        int a = tupledArg.Item1;
        int b = tupledArg.Item2;
        int r = a + b;
        return r;
      }
    }

    /// <summary>
    /// Like ApplyTupled, but the function is curried, and InvokeFast passes a and then b. With
    /// Subtract, an optimized two-argument closure, the call is Subtract.Invoke(5, 3), which gives
    /// 2; swapping a and b would give -2.
    /// </summary>
    [Serializable]
    internal class ApplyCurried : FSharpFunc<Tuple<int, int, FSharpFunc<int, FSharpFunc<int, int>>>, int>
    {
      internal ApplyCurried()
      {
      }

      public override int Invoke(Tuple<int, int, FSharpFunc<int, FSharpFunc<int, int>>> tupledArg)
      {
        int a = tupledArg.Item1;
        int b = tupledArg.Item2;
        FSharpFunc<int, FSharpFunc<int, int>> f2 = tupledArg.Item3;
        return Microsoft.FSharp.Core.FSharpFunc<int, int>.InvokeFast<int>(f2, a, b);
      }
    }

    /// <summary>
    /// Argument order matters: Invoke(a, b) returns a minus b, and an int result below int.MinValue
    /// wraps.
    /// </summary>
    [Serializable]
    internal class Subtract : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, int>
    {
      internal Subtract()
      {
      }

      public override int Invoke(int a, int b)
      {
        int r = a - b;
        return r;
      }
    }

    /// <summary>
    /// Holds the label printer after its string argument has been applied. Applying the int writes
    /// the line.
    /// </summary>
    [Serializable]
    internal class LabelSecondArg : FSharpFunc<int, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst;

      [DebuggerNonUserCode]
      internal LabelSecondArg(FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst)
      {
        this.printerAfterFirst = printerAfterFirst;
      }

      [DebuggerNonUserCode]
      public override Microsoft.FSharp.Core.Unit Invoke(int value)
      {
        return this.printerAfterFirst.Invoke(value);
      }
    }

    /// <summary>
    /// Same wrapper pattern as PlusOneFirstArg, but the first argument is a string. Main builds the
    /// printer from "LabelFirstArg: %s %i" and applies "the answer is" and 42, which prints
    /// LabelFirstArg: the answer is 42.
    /// </summary>
    [Serializable]
    internal class LabelFirstArg : FSharpFunc<string, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer;

      [DebuggerNonUserCode]
      internal LabelFirstArg(FSharpFunc<string, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> printer)
      {
        this.printer = printer;
      }

      [DebuggerNonUserCode]
      public override FSharpFunc<int, Microsoft.FSharp.Core.Unit> Invoke(string value)
      {
        FSharpFunc<int, Microsoft.FSharp.Core.Unit> printerAfterFirst = this.printer.Invoke(value);
        return new Example.LabelSecondArg(printerAfterFirst);
      }
    }

    [Serializable]
    internal sealed class Squares : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<int>
    {
      public int x;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<int> @enum;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int pc;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int current;

      public Squares(int x, IEnumerator<int> @enum, int pc, int current)
      {
        this.x = x;
        this.@enum = @enum;
        this.pc = pc;
        this.current = current;
      }

      /// <summary>
      /// Each call moves the machine one step. It returns 1 when current holds a new item and 0
      /// when the sequence is over. From state 0 it builds the source list and opens its
      /// enumerator; from state 2 it goes on to the next source value. The items come out as 1, 4,
      /// 9, 16, 25, and the sixth call disposes the enumerator and returns 0.
      /// </summary>
      public override int GenerateNext(ref IEnumerable<int> next)
      {
        // Once the machine has finished, every further call clears current and returns 0 again.
        if (this.pc == 3)
        {
          this.current = 0;
          return 0;
        }

        if (this.pc != 1)
        {
          if (this.pc == 2)
          {
            this.x = 0;
          }
          else
          {
            // The range is copied into a list before it is enumerated, so the source is fixed at 1
            // to 5 when the first item is requested.
            this.@enum = ((IEnumerable<int>) Microsoft.FSharp.Collections.SeqModule.ToList<int>(Microsoft.FSharp.Core.Operators.CreateSequence<int>(Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(1, 1, 5)))).GetEnumerator();
            this.pc = 1;
          }

          if (this.@enum.MoveNext())
          {
            this.x = this.@enum.Current;
            this.pc = 2;
            this.current = this.x * this.x;
            return 1;
          }
        }

        // pc is set to 3 before Dispose runs, so if Dispose throws, the machine is already marked
        // finished and later calls return 0.
        this.pc = 3;
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
        this.@enum = null;
        this.pc = 3;
        this.current = 0;
        return 0;
      }

      /// <summary>
      /// Ends the sequence early from any state. The loop body sets pc to 3 on every path, so it
      /// runs at most once. An exception from Dispose is kept, after a RuntimeWrappedException is
      /// unwrapped, and rethrown after the loop. In state 0 nothing was opened, so only pc and
      /// current are reset.
      /// </summary>
      public override void Close()
      {
        Exception error = null;
        while (this.pc != 3)
        {
          try
          {
            if (this.pc != 0)
            {
              this.pc = 3;
              Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
            }

            this.pc = 3;
            this.current = 0;
          }
          catch (Exception ex)
          {
            object wrapped = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
            error = (Exception) wrapped;
          }
        }

        if (error != null)
        {
          throw error;
        }
      }

      /// <summary>
      /// True only in states 1 and 2, where an enumerator is open and Close has something to
      /// dispose.
      /// </summary>
      public override bool CheckClose
      {
        get
        {
          return this.pc != 0 && this.pc != 3;
        }
      }

      [DebuggerNonUserCode]
      public override int LastGenerated
      {
        get
        {
          return this.current;
        }
      }

      /// <summary>
      /// Each fresh enumerator starts in state 0 with no source, so every enumeration rebuilds the
      /// 1 to 5 list and starts again at 1.
      /// </summary>
      [DebuggerNonUserCode]
      public override IEnumerator<int> GetFreshEnumerator()
      {
        return new Example.Squares(0, null, 0, 0);
      }
    }

    /// <summary>
    /// Same state machine as Squares, with states 0 to 3 and the same 1 to 5 source, but each item
    /// is a pair, so current is null instead of 0 when there is no item.
    /// </summary>
    [Serializable]
    internal sealed class SquarePairs : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<Tuple<int, int>>
    {
      public int x;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<int> @enum;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int pc;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Tuple<int, int> current;

      public SquarePairs(int x, IEnumerator<int> @enum, int pc, Tuple<int, int> current)
      {
        this.x = x;
        this.@enum = @enum;
        this.pc = pc;
        this.current = current;
      }

      /// <summary>
      /// Follows Squares step for step; only the item built at each yield and the cleared value
      /// differ.
      /// </summary>
      public override int GenerateNext(ref IEnumerable<Tuple<int, int>> next)
      {
        if (this.pc == 3)
        {
          this.current = null;
          return 0;
        }

        if (this.pc != 1)
        {
          if (this.pc == 2)
          {
            this.x = 0;
          }
          else
          {
            // This has the same 1..5 source as Squares, but each item is yielded as the pair (x,
            // x*x). For example, 3 gives (3, 9).
            this.@enum = ((IEnumerable<int>) Microsoft.FSharp.Collections.SeqModule.ToList<int>(Microsoft.FSharp.Core.Operators.CreateSequence<int>(Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(1, 1, 5)))).GetEnumerator();
            this.pc = 1;
          }

          if (this.@enum.MoveNext())
          {
            this.x = this.@enum.Current;
            this.pc = 2;
            this.current = new Tuple<int, int>(this.x, this.x * this.x);
            return 1;
          }
        }

        this.pc = 3;
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
        this.@enum = null;
        this.pc = 3;
        this.current = null;
        return 0;
      }

      /// <summary>
      /// Same single-pass close as in Squares: pc becomes 3, the enumerator is disposed if one was
      /// opened, and any error is rethrown afterwards.
      /// </summary>
      public override void Close()
      {
        Exception error = null;
        while (this.pc != 3)
        {
          try
          {
            if (this.pc != 0)
            {
              this.pc = 3;
              Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
            }

            this.pc = 3;
            this.current = null;
          }
          catch (Exception ex)
          {
            object wrapped = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
            error = (Exception) wrapped;
          }
        }

        if (error != null)
        {
          throw error;
        }
      }

      public override bool CheckClose
      {
        get
        {
          return this.pc != 0 && this.pc != 3;
        }
      }

      [DebuggerNonUserCode]
      public override Tuple<int, int> LastGenerated
      {
        get
        {
          return this.current;
        }
      }

      [DebuggerNonUserCode]
      public override IEnumerator<Tuple<int, int>> GetFreshEnumerator()
      {
        return new Example.SquarePairs(0, null, 0, null);
      }
    }

    /// <summary>
    /// The fields and constructor follow SquarePairs; only the 1 to 10 source, the even filter and
    /// the number of the end state differ. Main's ToList gets (2, 4), (4, 16), (6, 36), (8, 64) and
    /// (10, 100).
    /// </summary>
    [Serializable]
    internal sealed class EvenSquarePairs : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<Tuple<int, int>>
    {
      public int x;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<int> @enum;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int pc;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Tuple<int, int> current;

      public EvenSquarePairs(int x, IEnumerator<int> @enum, int pc, Tuple<int, int> current)
      {
        this.x = x;
        this.@enum = @enum;
        this.pc = pc;
        this.current = current;
      }

      /// <summary>
      /// This machine yields in state 2, after an even value, and skips odd values. State 4 means
      /// finished, and all the end checks test for it.
      /// </summary>
      public override int GenerateNext(ref IEnumerable<Tuple<int, int>> next)
      {
        if (this.pc == 4)
        {
          this.current = null;
          return 0;
        }

        if (this.pc != 1)
        {
          if (this.pc == 2)
          {
            this.x = 0;
          }
          else
          {
            // The source is 1..10, so this yields five pairs, one for each even value.
            this.@enum = ((IEnumerable<int>) Microsoft.FSharp.Collections.SeqModule.ToList<int>(Microsoft.FSharp.Core.Operators.CreateSequence<int>(Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(1, 1, 10)))).GetEnumerator();
            this.pc = 1;
          }

          // This is a while loop, not the if of SquarePairs, so one call can pass over odd values
          // before it yields or ends. From state 2 after 4, it reads 5, skips it, and yields (6,
          // 36).
          while (this.@enum.MoveNext())
          {
            this.x = this.@enum.Current;
            // Even x gives (x, x*x), for example 4 gives (4, 16). Odd x yields nothing and the
            // loop moves on to the next value.
            if (this.x % 2 == 0)
            {
              this.pc = 2;
              this.current = new Tuple<int, int>(this.x, this.x * this.x);
              return 1;
            }
          }
        }

        this.pc = 4;
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
        this.@enum = null;
        this.pc = 4;
        this.current = null;
        return 0;
      }

      public override void Close()
      {
        Exception error = null;
        // The loop waits for state 4, not 3, and its body always sets 4, so it runs at most once.
        while (this.pc != 4)
        {
          try
          {
            if (this.pc != 0)
            {
              this.pc = 4;
              Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
            }

            this.pc = 4;
            this.current = null;
          }
          catch (Exception ex)
          {
            object wrapped = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
            error = (Exception) wrapped;
          }
        }

        if (error != null)
        {
          throw error;
        }
      }

      public override bool CheckClose
      {
        get
        {
          // State 4 is the finished state here, so the yield state 2 counts as open.
          return this.pc != 0 && this.pc != 4;
        }
      }

      [DebuggerNonUserCode]
      public override Tuple<int, int> LastGenerated
      {
        get
        {
          return this.current;
        }
      }

      /// <summary>
      /// A fresh enumerator starts in state 0, so it re-reads 1 to 10 from the start.
      /// </summary>
      [DebuggerNonUserCode]
      public override IEnumerator<Tuple<int, int>> GetFreshEnumerator()
      {
        return new Example.EvenSquarePairs(0, null, 0, null);
      }
    }

    /// <summary>
    /// Returns a new list with 1 added to each item, in the same order. It is built from the back:
    /// the tail is processed first, and head + 1 is consed onto that result. The recursion is as
    /// deep as the list is long, and the input list is not changed. [1; 2; 3] gives [2; 3; 4], and
    /// an empty list gives an empty list.
    /// </summary>
    [Serializable]
    internal class IncrementList : FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>>
    {
      internal IncrementList()
      {
      }

      public override Microsoft.FSharp.Collections.FSharpList<int> Invoke(Microsoft.FSharp.Collections.FSharpList<int> lst)
      {
        if (lst.IsEmpty)
        {
          return Microsoft.FSharp.Collections.FSharpList<int>.Empty;
        }
        else
        {
          int head = lst.Head;
          Microsoft.FSharp.Collections.FSharpList<int> tail = lst.Tail;
          Microsoft.FSharp.Collections.FSharpList<int> rest = this.Invoke(tail);
          return Microsoft.FSharp.Collections.FSharpList<int>.Cons(head + 1, rest);
        }
      }
    }

    /// <summary>
    /// Gives the same result as IncrementList. Reading Tail before Head changes nothing, since both
    /// come from the same non-empty list.
    /// </summary>
    [Serializable]
    internal class IncrementList2 : FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>>
    {
      internal IncrementList2()
      {
      }

      public override Microsoft.FSharp.Collections.FSharpList<int> Invoke(Microsoft.FSharp.Collections.FSharpList<int> list)
      {
        if (list.IsEmpty)
        {
          return Microsoft.FSharp.Collections.FSharpList<int>.Empty;
        }
        else
        {
          Microsoft.FSharp.Collections.FSharpList<int> tail = list.Tail;
          int head = list.Head;
          Microsoft.FSharp.Collections.FSharpList<int> rest = this.Invoke(tail);
          return Microsoft.FSharp.Collections.FSharpList<int>.Cons(head + 1, rest);
        }
      }
    }

    /// <summary>
    /// Same machine as Squares: the same states, the same 1 to 5 source, and the same items 1, 4,
    /// 9, 16, 25.
    /// </summary>
    [Serializable]
    internal sealed class Squares2 : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<int>
    {
      public int x;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<int> @enum;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int pc;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int current;

      public Squares2(int x, IEnumerator<int> @enum, int pc, int current)
      {
        this.x = x;
        this.@enum = @enum;
        this.pc = pc;
        this.current = current;
      }

      public override int GenerateNext(ref IEnumerable<int> next)
      {
        if (this.pc == 3)
        {
          this.current = 0;
          return 0;
        }

        if (this.pc != 1)
        {
          if (this.pc == 2)
          {
            this.x = 0;
          }
          else
          {
            this.@enum = ((IEnumerable<int>) Microsoft.FSharp.Collections.SeqModule.ToList<int>(Microsoft.FSharp.Core.Operators.CreateSequence<int>(Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(1, 1, 5)))).GetEnumerator();
            this.pc = 1;
          }

          if (this.@enum.MoveNext())
          {
            this.x = this.@enum.Current;
            this.pc = 2;
            this.current = this.x * this.x;
            return 1;
          }
        }

        this.pc = 3;
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
        this.@enum = null;
        this.pc = 3;
        this.current = 0;
        return 0;
      }

      public override void Close()
      {
        Exception error = null;
        while (this.pc != 3)
        {
          try
          {
            if (this.pc != 0)
            {
              this.pc = 3;
              Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
            }

            this.pc = 3;
            this.current = 0;
          }
          catch (Exception ex)
          {
            object wrapped = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
            error = (Exception) wrapped;
          }
        }

        if (error != null)
        {
          throw error;
        }
      }

      public override bool CheckClose
      {
        get
        {
          return this.pc != 0 && this.pc != 3;
        }
      }

      [DebuggerNonUserCode]
      public override int LastGenerated
      {
        get
        {
          return this.current;
        }
      }

      [DebuggerNonUserCode]
      public override IEnumerator<int> GetFreshEnumerator()
      {
        return new Example.Squares2(0, null, 0, 0);
      }
    }

    /// <summary>
    /// Same machine as SquarePairs, yielding (1, 1) to (5, 25).
    /// </summary>
    [Serializable]
    internal sealed class SquarePairs2 : Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<Tuple<int, int>>
    {
      public int x;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public IEnumerator<int> @enum;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int pc;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Tuple<int, int> current;

      public SquarePairs2(int x, IEnumerator<int> @enum, int pc, Tuple<int, int> current)
      {
        this.x = x;
        this.@enum = @enum;
        this.pc = pc;
        this.current = current;
      }

      public override int GenerateNext(ref IEnumerable<Tuple<int, int>> next)
      {
        if (this.pc == 3)
        {
          this.current = null;
          return 0;
        }

        if (this.pc != 1)
        {
          if (this.pc == 2)
          {
            this.x = 0;
          }
          else
          {
            this.@enum = ((IEnumerable<int>) Microsoft.FSharp.Collections.SeqModule.ToList<int>(Microsoft.FSharp.Core.Operators.CreateSequence<int>(Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(1, 1, 5)))).GetEnumerator();
            this.pc = 1;
          }

          if (this.@enum.MoveNext())
          {
            this.x = this.@enum.Current;
            this.pc = 2;
            this.current = new Tuple<int, int>(this.x, this.x * this.x);
            return 1;
          }
        }

        this.pc = 3;
        Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
        this.@enum = null;
        this.pc = 3;
        this.current = null;
        return 0;
      }

      public override void Close()
      {
        Exception error = null;
        while (this.pc != 3)
        {
          try
          {
            if (this.pc != 0)
            {
              this.pc = 3;
              Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<IEnumerator<int>>(this.@enum);
            }

            this.pc = 3;
            this.current = null;
          }
          catch (Exception ex)
          {
            object wrapped = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) ex).WrappedException : ex;
            error = (Exception) wrapped;
          }
        }

        if (error != null)
        {
          throw error;
        }
      }

      public override bool CheckClose
      {
        get
        {
          return this.pc != 0 && this.pc != 3;
        }
      }

      [DebuggerNonUserCode]
      public override Tuple<int, int> LastGenerated
      {
        get
        {
          return this.current;
        }
      }

      [DebuggerNonUserCode]
      public override IEnumerator<Tuple<int, int>> GetFreshEnumerator()
      {
        return new Example.SquarePairs2(0, null, 0, null);
      }
    }

    /// <summary>
    /// Predicate for ListModule.Filter. Main filters 1 to 6 with this first, which leaves [3; 4; 5;
    /// 6], and then with LessThanFive, which leaves [3; 4].
    /// </summary>
    [Serializable]
    internal class GreaterThanTwo : FSharpFunc<int, bool>
    {
      internal GreaterThanTwo()
      {
      }

      public override bool Invoke(int x)
      {
        return x > 2;
      }
    }

    /// <summary>
    /// Strict test, so 5 itself is rejected.
    /// </summary>
    [Serializable]
    internal class LessThanFive : FSharpFunc<int, bool>
    {
      internal LessThanFive()
      {
      }

      public override bool Invoke(int x)
      {
        return x < 5;
      }
    }

    /// <summary>
    /// The remainder test also works for negative x: -4 % 2 is 0, while -3 % 2 is -1, so -3 is
    /// rejected just as 3 is. On 1 to 6 it keeps [2; 4; 6].
    /// </summary>
    [Serializable]
    internal class IsEven : FSharpFunc<int, bool>
    {
      internal IsEven()
      {
      }

      public override bool Invoke(int x)
      {
        return x % 2 == 0;
      }
    }

    /// <summary>
    /// Same test as IsEven, and it gives the same [2; 4; 6] on 1 to 6.
    /// </summary>
    [Serializable]
    internal class IsEven2 : FSharpFunc<int, bool>
    {
      internal IsEven2()
      {
      }

      public override bool Invoke(int x)
      {
        return x % 2 == 0;
      }
    }

    /// <summary>
    /// [1; 2; 3] mapped through this gives [(1, 1); (2, 4); (3, 9)].
    /// </summary>
    [Serializable]
    internal class ToSquarePair : FSharpFunc<int, Tuple<int, int>>
    {
      internal ToSquarePair()
      {
      }

      public override Tuple<int, int> Invoke(int x)
      {
        return new Tuple<int, int>(x, x * x);
      }
    }

    /// <summary>
    /// Folder for ListModule.Fold: acc is the running total and x the next item. Main folds the
    /// squares [1; 4; 9] from 0, so 0 + 1 = 1, 1 + 4 = 5, and 5 + 9 = 14.
    /// </summary>
    [Serializable]
    internal class SumFolder : Microsoft.FSharp.Core.OptimizedClosures.FSharpFunc<int, int, int>
    {
      internal SumFolder()
      {
      }

      public override int Invoke(int acc, int x)
      {
        return acc + x;
      }
    }

    /// <summary>
    /// Mapping used before SumFolder. It turns [1; 2; 3] into [1; 4; 9].
    /// </summary>
    [Serializable]
    internal class Square : FSharpFunc<int, int>
    {
      internal Square()
      {
      }

      public override int Invoke(int x)
      {
        return x * x;
      }
    }

    /// <summary>
    /// On 1 to 5 it keeps [3; 4; 5]; 3 itself passes because the test is inclusive.
    /// </summary>
    [Serializable]
    internal class AtLeastThree : FSharpFunc<int, bool>
    {
      internal AtLeastThree()
      {
      }

      public override bool Invoke(int x)
      {
        return x >= 3;
      }
    }

    /// <summary>
    /// Mapping for ListModule.Map and MapList; [1; 2; 3] becomes [2; 3; 4].
    /// </summary>
    [Serializable]
    internal class Increment : FSharpFunc<int, int>
    {
      internal Increment()
      {
      }

      public override int Invoke(int x)
      {
        return x + 1;
      }
    }

    [Serializable]
    internal class Increment2 : FSharpFunc<int, int>
    {
      internal Increment2()
      {
      }

      public override int Invoke(int x)
      {
        return x + 1;
      }
    }

    [Serializable]
    internal class Increment3 : FSharpFunc<int, int>
    {
      internal Increment3()
      {
      }

      public override int Invoke(int x)
      {
        return x + 1;
      }
    }

    /// <summary>
    /// Applies an int mapping to a whole list through ListModule.Map, so it can be composed with
    /// other list functions. The mapping is fixed at construction.
    /// </summary>
    [Serializable]
    internal class MapList : FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, int> mapping;

      [DebuggerNonUserCode]
      internal MapList(FSharpFunc<int, int> mapping)
      {
        this.mapping = mapping;
      }

      [DebuggerNonUserCode]
      public override Microsoft.FSharp.Collections.FSharpList<int> Invoke(Microsoft.FSharp.Collections.FSharpList<int> list)
      {
        return Microsoft.FSharp.Collections.ListModule.Map<int, int>(this.mapping, list);
      }
    }

    /// <summary>
    /// Sorts in ascending order with ListModule.Sort; [3; 1; 2] gives [1; 2; 3].
    /// </summary>
    [Serializable]
    internal class SortList : FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>>
    {
      internal SortList()
      {
      }

      public override Microsoft.FSharp.Collections.FSharpList<int> Invoke(Microsoft.FSharp.Collections.FSharpList<int> list)
      {
        return Microsoft.FSharp.Collections.ListModule.Sort<int>(list);
      }
    }

    /// <summary>
    /// Applies f first and then g to its result. Main uses MapList over Increment as f and SortList
    /// as g, so [3; 1] becomes [4; 2] and then [2; 4].
    /// </summary>
    [Serializable]
    internal class ComposeLists : FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>> f;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>> g;

      [DebuggerNonUserCode]
      internal ComposeLists(FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>> f, FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>> g)
      {
        this.f = f;
        this.g = g;
      }

      [DebuggerNonUserCode]
      public override Microsoft.FSharp.Collections.FSharpList<int> Invoke(Microsoft.FSharp.Collections.FSharpList<int> x)
      {
        return this.g.Invoke(this.f.Invoke(x));
      }
    }

    /// <summary>
    /// Partition predicate for QuickSort. It is true when y is at most the pivot, so items equal to
    /// the pivot go to the lower part.
    /// </summary>
    [Serializable]
    internal class AtMostPivot : FSharpFunc<int, bool>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public int pivot;

      [DebuggerNonUserCode]
      internal AtMostPivot(int pivot)
      {
        this.pivot = pivot;
      }

      [DebuggerNonUserCode]
      public override bool Invoke(int y)
      {
        return pivot >= y;
      }
    }

    /// <summary>
    /// Sorts by taking the head as pivot, splitting the tail with AtMostPivot and sorting each part
    /// recursively. Lists of zero or one item are returned as they are. The input is not changed;
    /// the result is a new list joined with op_Append. On an already sorted list every split leaves
    /// one part empty, so the recursion gets as deep as the list is long.
    /// </summary>
    [Serializable]
    internal class QuickSort : FSharpFunc<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>>
    {
      internal QuickSort()
      {
      }

      public override Microsoft.FSharp.Collections.FSharpList<int> Invoke(Microsoft.FSharp.Collections.FSharpList<int> lst)
      {
        if (lst.IsEmpty || lst.Tail.IsEmpty)
        {
          return lst;
        }
        else
        {
          Microsoft.FSharp.Collections.FSharpList<int> tail = lst.Tail;
          int pivot = lst.Head;
          // Item1 holds the items for which AtMostPivot is true and Item2 the rest. The pivot
          // itself is in neither part and is added back below.
          Tuple<Microsoft.FSharp.Collections.FSharpList<int>, Microsoft.FSharp.Collections.FSharpList<int>> parts = Microsoft.FSharp.Collections.ListModule.Partition<int>(new Example.AtMostPivot(pivot), tail);
          Microsoft.FSharp.Collections.FSharpList<int> lst1 = parts.Item1;
          Microsoft.FSharp.Collections.FSharpList<int> lst2 = parts.Item2;
          Microsoft.FSharp.Collections.FSharpList<int> lower = this.Invoke(lst1);
          // The pivot is placed between the two sorted parts. The result is lower @ [pivot] @
          // upper, so [3; 1; 3; 5] gives [1; 3; 3; 5].
          Microsoft.FSharp.Collections.FSharpList<int> upper = Microsoft.FSharp.Core.Operators.op_Append<int>(Microsoft.FSharp.Collections.FSharpList<int>.Cons(pivot, Microsoft.FSharp.Collections.FSharpList<int>.Empty), this.Invoke(lst2));
          return Microsoft.FSharp.Core.Operators.op_Append<int>(lower, upper);
        }
      }
    }

    /// <summary>
    /// Two-stage type function like FirstOfPair, ending in MakePairFunc&lt;T1, T2&gt;, which
    /// rebuilds the pair it is given.
    /// </summary>
    [Serializable]
    internal class MakePair : FSharpTypeFunc
    {
      internal MakePair()
      {
      }

      public override sealed object Specialize<T1>()
      {
        return new Example.MakePairSpecialized<T1>(this);
      }
    }

    [Serializable]
    internal class MakePairSpecialized<T1> : FSharpTypeFunc
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.MakePair root;

      [DebuggerNonUserCode]
      internal MakePairSpecialized(Example.MakePair root)
      {
        this.root = root;
      }

      [DebuggerNonUserCode]
      public override sealed object Specialize<T2>()
      {
        return new Example.MakePairFunc<T1, T2>(this.root, this);
      }
    }

    [Serializable]
    internal class MakePairFunc<T1, T2> : FSharpFunc<Tuple<T1, T2>, Tuple<T1, T2>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.MakePair root;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.MakePairSpecialized<T1> parent;

      [DebuggerNonUserCode]
      internal MakePairFunc(Example.MakePair root, Example.MakePairSpecialized<T1> parent)
      {
        this.root = root;
        this.parent = parent;
      }

      [DebuggerNonUserCode]
      public override Tuple<T1, T2> Invoke(Tuple<T1, T2> tupledArg)
      {
        T1 x = tupledArg.Item1;
        T2 y = tupledArg.Item2;
        // The result is a new Tuple holding the same items, not the argument itself, so (1, "a")
        // comes back as an equal but separate pair.
        return new Tuple<T1, T2>(x, y);
      }
    }

    /// <summary>
    /// Needs only one Specialize call, because both items share T. Main casts the result straight
    /// to the pair function for int.
    /// </summary>
    [Serializable]
    internal class MakeSamePair : FSharpTypeFunc
    {
      internal MakeSamePair()
      {
      }

      public override sealed object Specialize<T>()
      {
        return new Example.MakeSamePairFunc<T>(this);
      }
    }

    [Serializable]
    internal class MakeSamePairFunc<T> : FSharpFunc<Tuple<T, T>, Tuple<T, T>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.MakeSamePair root;

      [DebuggerNonUserCode]
      internal MakeSamePairFunc(Example.MakeSamePair root)
      {
        this.root = root;
      }

      [DebuggerNonUserCode]
      public override Tuple<T, T> Invoke(Tuple<T, T> tupledArg)
      {
        T x = tupledArg.Item1;
        T y = tupledArg.Item2;
        return new Tuple<T, T>(x, y);
      }
    }

    /// <summary>
    /// Has one type parameter, for the first item; the second item is always double.
    /// Specialize&lt;string&gt; gives AddHundredFunc&lt;string&gt;, and ("a", 1.5) becomes ("a",
    /// 101.5).
    /// </summary>
    [Serializable]
    internal class AddHundred : FSharpTypeFunc
    {
      internal AddHundred()
      {
      }

      public override sealed object Specialize<T1>()
      {
        return new Example.AddHundredFunc<T1>(this);
      }
    }

    [Serializable]
    internal class AddHundredFunc<T1> : FSharpFunc<Tuple<T1, double>, Tuple<T1, double>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.AddHundred root;

      [DebuggerNonUserCode]
      internal AddHundredFunc(Example.AddHundred root)
      {
        this.root = root;
      }

      [DebuggerNonUserCode]
      public override Tuple<T1, double> Invoke(Tuple<T1, double> tupledArg)
      {
        T1 x = tupledArg.Item1;
        double d = tupledArg.Item2;
        return new Tuple<T1, double>(x, d + 100d);
      }
    }

    /// <summary>
    /// Int adder with the same body as AddPair; (2, 3) gives 5.
    /// </summary>
    [Serializable]
    internal class AddInts : FSharpFunc<Tuple<int, int>, int>
    {
      internal AddInts()
      {
      }

      public override int Invoke(Tuple<int, int> tupledArg)
      {
        int x = tupledArg.Item1;
        int y = tupledArg.Item2;
        int r = x + y;
        return r;
      }
    }

    /// <summary>
    /// Double adder; (1.5, 2.25) gives 3.75.
    /// </summary>
    [Serializable]
    internal class AddDoubles : FSharpFunc<Tuple<double, double>, double>
    {
      internal AddDoubles()
      {
      }

      public override double Invoke(Tuple<double, double> tupledArg)
      {
        double x = tupledArg.Item1;
        double y = tupledArg.Item2;
        return x + y;
      }
    }

    /// <summary>
    /// Three-stage type function. Specialize fixes T1, then T2, then the result type T3, and the
    /// last stage is ApplyToPairFunc. The SumGeneric classes go through these stages in that order.
    /// </summary>
    [Serializable]
    internal class ApplyToPair : FSharpTypeFunc
    {
      internal ApplyToPair()
      {
      }

      public override sealed object Specialize<T1>()
      {
        return new Example.ApplyToPairFirst<T1>(this);
      }
    }

    [Serializable]
    internal class ApplyToPairFirst<T1> : FSharpTypeFunc
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.ApplyToPair root;

      [DebuggerNonUserCode]
      internal ApplyToPairFirst(Example.ApplyToPair root)
      {
        this.root = root;
      }

      [DebuggerNonUserCode]
      public override sealed object Specialize<T2>()
      {
        return new Example.ApplyToPairSecond<T1, T2>(this.root, this);
      }
    }

    /// <summary>
    /// Third stage. It keeps both the root and the T1 stage so the final function gets all three
    /// links.
    /// </summary>
    [Serializable]
    internal class ApplyToPairSecond<T1, T2> : FSharpTypeFunc
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.ApplyToPair root;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.ApplyToPairFirst<T1> parent;

      [DebuggerNonUserCode]
      internal ApplyToPairSecond(Example.ApplyToPair root, Example.ApplyToPairFirst<T1> parent)
      {
        this.root = root;
        this.parent = parent;
      }

      [DebuggerNonUserCode]
      public override sealed object Specialize<T3>()
      {
        return new Example.ApplyToPairFunc<T1, T2, T3>(this.root, this.parent, this);
      }
    }

    /// <summary>
    /// Generic form of ApplyTupled: packs x and y into a pair and passes it to the supplied
    /// function. root, outer and parent link back to the three stages, and Invoke reads none of
    /// them.
    /// </summary>
    [Serializable]
    internal class ApplyToPairFunc<T1, T2, T3> : FSharpFunc<Tuple<T1, T2, FSharpFunc<Tuple<T1, T2>, T3>>, T3>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.ApplyToPair root;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.ApplyToPairFirst<T1> outer;
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public Example.ApplyToPairSecond<T1, T2> parent;

      [DebuggerNonUserCode]
      internal ApplyToPairFunc(Example.ApplyToPair root, Example.ApplyToPairFirst<T1> outer, Example.ApplyToPairSecond<T1, T2> parent)
      {
        this.root = root;
        this.outer = outer;
        this.parent = parent;
      }

      [DebuggerNonUserCode]
      public override T3 Invoke(Tuple<T1, T2, FSharpFunc<Tuple<T1, T2>, T3>> tupledArg)
      {
        T1 x = tupledArg.Item1;
        T2 y = tupledArg.Item2;
        FSharpFunc<Tuple<T1, T2>, T3> f2 = tupledArg.Item3;
        Tuple<T1, T2> pair = new Tuple<T1, T2>(x, y);
        T3 r = f2.Invoke(pair);
        return r;
      }
    }

    [Serializable]
    internal class AddIntsForGeneric : FSharpFunc<Tuple<int, int>, int>
    {
      internal AddIntsForGeneric()
      {
      }

      public override int Invoke(Tuple<int, int> tupledArg)
      {
        int x = tupledArg.Item1;
        int y = tupledArg.Item2;
        int r = x + y;
        return r;
      }
    }

    /// <summary>
    /// Runs the generic apply with int for all three type arguments and AddIntsForGeneric as the
    /// function; with (2, 3) it returns 5. sum_generic must accept three Specialize calls, and the
    /// last result must be the int pair-apply function, or the casts throw InvalidCastException.
    /// </summary>
    [Serializable]
    internal class SumGenericInts : FSharpFunc<Tuple<int, int>, int>
    {
      public Microsoft.FSharp.Core.FSharpTypeFunc sum_generic;

      [DebuggerNonUserCode]
      internal SumGenericInts(Microsoft.FSharp.Core.FSharpTypeFunc sum_generic)
      {
        this.sum_generic = sum_generic;
      }

      [DebuggerNonUserCode]
      public override int Invoke(Tuple<int, int> tupledArg)
      {
        int x = tupledArg.Item1;
        int y = tupledArg.Item2;
        Tuple<int, int, FSharpFunc<Tuple<int, int>, int>> args = new Tuple<int, int, FSharpFunc<Tuple<int, int>, int>>(x, y, new Example.AddIntsForGeneric());
        // The Specialize order follows the stages: first T1, then T2 on the result, then T3 on
        // that result.
        Microsoft.FSharp.Core.FSharpTypeFunc first = (Microsoft.FSharp.Core.FSharpTypeFunc) this.sum_generic.Specialize<int>();
        Microsoft.FSharp.Core.FSharpTypeFunc second = (Microsoft.FSharp.Core.FSharpTypeFunc) first.Specialize<int>();
        int r = ((FSharpFunc<Tuple<int, int, FSharpFunc<Tuple<int, int>, int>>, int>) second.Specialize<int>()).Invoke(args);
        return r;
      }
    }

    /// <summary>
    /// The double adder passed in by SumGenericDoubles; (1.5, 2.25) gives 3.75.
    /// </summary>
    [Serializable]
    internal class AddDoublesForGeneric : FSharpFunc<Tuple<double, double>, double>
    {
      internal AddDoublesForGeneric()
      {
      }

      public override double Invoke(Tuple<double, double> tupledArg)
      {
        double x = tupledArg.Item1;
        double y = tupledArg.Item2;
        return x + y + 0d;
      }
    }

    /// <summary>
    /// Same path as SumGenericInts with double in all three places; (1.5, 2.25) gives 3.75.
    /// </summary>
    [Serializable]
    internal class SumGenericDoubles : FSharpFunc<Tuple<double, double>, double>
    {
      public Microsoft.FSharp.Core.FSharpTypeFunc sum_generic;

      [DebuggerNonUserCode]
      internal SumGenericDoubles(Microsoft.FSharp.Core.FSharpTypeFunc sum_generic)
      {
        this.sum_generic = sum_generic;
      }

      [DebuggerNonUserCode]
      public override double Invoke(Tuple<double, double> tupledArg)
      {
        double x = tupledArg.Item1;
        double y = tupledArg.Item2;
        Tuple<double, double, FSharpFunc<Tuple<double, double>, double>> args = new Tuple<double, double, FSharpFunc<Tuple<double, double>, double>>(x, y, new Example.AddDoublesForGeneric());
        Microsoft.FSharp.Core.FSharpTypeFunc first = (Microsoft.FSharp.Core.FSharpTypeFunc) this.sum_generic.Specialize<double>();
        Microsoft.FSharp.Core.FSharpTypeFunc second = (Microsoft.FSharp.Core.FSharpTypeFunc) first.Specialize<double>();
        double r = ((FSharpFunc<Tuple<double, double, FSharpFunc<Tuple<double, double>, double>>, double>) second.Specialize<double>()).Invoke(args);
        return r;
      }
    }

    /// <summary>
    /// Joins the strings in order. Appending "" leaves the text as it is, and C# string
    /// concatenation treats a null item as empty.
    /// </summary>
    [Serializable]
    internal class ConcatStrings : FSharpFunc<Tuple<string, string>, string>
    {
      internal ConcatStrings()
      {
      }

      public override string Invoke(Tuple<string, string> tupledArg)
      {
        string x = tupledArg.Item1;
        string y = tupledArg.Item2;
        string r = x + y + "";
        return r;
      }
    }

    /// <summary>
    /// Same path as SumGenericInts with string. ("ab", "cd") gives "abcd", and swapping the items
    /// would give "cdab".
    /// </summary>
    [Serializable]
    internal class SumGenericStrings : FSharpFunc<Tuple<string, string>, string>
    {
      public Microsoft.FSharp.Core.FSharpTypeFunc sum_generic;

      [DebuggerNonUserCode]
      internal SumGenericStrings(Microsoft.FSharp.Core.FSharpTypeFunc sum_generic)
      {
        this.sum_generic = sum_generic;
      }

      [DebuggerNonUserCode]
      public override string Invoke(Tuple<string, string> tupledArg)
      {
        string x = tupledArg.Item1;
        string y = tupledArg.Item2;
        Tuple<string, string, FSharpFunc<Tuple<string, string>, string>> args = new Tuple<string, string, FSharpFunc<Tuple<string, string>, string>>(x, y, new Example.ConcatStrings());
        Microsoft.FSharp.Core.FSharpTypeFunc first = (Microsoft.FSharp.Core.FSharpTypeFunc) this.sum_generic.Specialize<string>();
        Microsoft.FSharp.Core.FSharpTypeFunc second = (Microsoft.FSharp.Core.FSharpTypeFunc) first.Specialize<string>();
        string r = ((FSharpFunc<Tuple<string, string, FSharpFunc<Tuple<string, string>, string>>, string>) second.Specialize<string>()).Invoke(args);
        return r;
      }
    }

    [Serializable]
    internal class AddInts2 : FSharpFunc<Tuple<int, int>, int>
    {
      internal AddInts2()
      {
      }

      public override int Invoke(Tuple<int, int> tupledArg)
      {
        int x = tupledArg.Item1;
        int y = tupledArg.Item2;
        int r = x + y;
        return r;
      }
    }

    [Serializable]
    internal class AddDoubles2 : FSharpFunc<Tuple<double, double>, double>
    {
      internal AddDoubles2()
      {
      }

      public override double Invoke(Tuple<double, double> tupledArg)
      {
        double x = tupledArg.Item1;
        double y = tupledArg.Item2;
        return x + y;
      }
    }

    /// <summary>
    /// Last wrapper of the report printer: applying the string writes the whole line.
    /// </summary>
    [Serializable]
    internal class ReportThirdArg : FSharpFunc<string, Microsoft.FSharp.Core.Unit>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<string, Microsoft.FSharp.Core.Unit> printerAfterSecond;

      [DebuggerNonUserCode]
      internal ReportThirdArg(FSharpFunc<string, Microsoft.FSharp.Core.Unit> printerAfterSecond)
      {
        this.printerAfterSecond = printerAfterSecond;
      }

      [DebuggerNonUserCode]
      public override Microsoft.FSharp.Core.Unit Invoke(string value)
      {
        return this.printerAfterSecond.Invoke(value);
      }
    }

    /// <summary>
    /// Applies the double and wraps what is left, so only the string argument remains.
    /// </summary>
    [Serializable]
    internal class ReportSecondArg : FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>> printerAfterFirst;

      [DebuggerNonUserCode]
      internal ReportSecondArg(FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>> printerAfterFirst)
      {
        this.printerAfterFirst = printerAfterFirst;
      }

      [DebuggerNonUserCode]
      public override FSharpFunc<string, Microsoft.FSharp.Core.Unit> Invoke(double value)
      {
        FSharpFunc<string, Microsoft.FSharp.Core.Unit> printerAfterSecond = this.printerAfterFirst.Invoke(value);
        return new Example.ReportThirdArg(printerAfterSecond);
      }
    }

    /// <summary>
    /// Outer wrapper of a three-argument printer. Each Invoke applies one argument and wraps the
    /// rest, and the line is written when the string, the third argument, arrives. Main applies 7,
    /// 2.5 and "items" to "ReportFirstArg: %i %g %s", which prints ReportFirstArg: 7 2.5 items.
    /// </summary>
    [Serializable]
    internal class ReportFirstArg : FSharpFunc<int, FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>>
    {
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public FSharpFunc<int, FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>> printer;

      [DebuggerNonUserCode]
      internal ReportFirstArg(FSharpFunc<int, FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>> printer)
      {
        this.printer = printer;
      }

      [DebuggerNonUserCode]
      public override FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>> Invoke(int value)
      {
        FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>> printerAfterFirst = this.printer.Invoke(value);
        return new Example.ReportSecondArg(printerAfterFirst);
      }
    }
  }

  /// <summary>
  /// Runs every example of Example once and prints each result on a line of its own, through F#'s
  /// printf, with the example's name as its label.
  /// </summary>
  public static void Main(string[] args)
  {
    // Shared input for the pair functions. Its first item is an int and its second a string, so
    // each cast below uses exactly those type arguments.
    Tuple<int, string> intAndString = new Tuple<int, string>(1, "a");
    // Two Specialize calls fix int and then string. This line prints 1, and the next one prints
    // "a".
    Show("FirstOfPair", ((FSharpFunc<Tuple<int, string>, int>) ((FSharpTypeFunc) new Example.FirstOfPair().Specialize<int>()).Specialize<string>()).Invoke(intAndString));
    Show("SecondOfPair", ((FSharpFunc<Tuple<int, string>, string>) ((FSharpTypeFunc) new Example.SecondOfPair().Specialize<int>()).Specialize<string>()).Invoke(intAndString));

    // These two tuples feed several examples below: the int pair sums to 5 and the double pair to
    // 3.75.
    Tuple<int, int> ints = new Tuple<int, int>(2, 3);
    Tuple<double, double> doubles = new Tuple<double, double>(1.5, 2.25);
    Show("AddPair", new Example.AddPair().Invoke(ints));
    Show("AddPair2", new Example.AddPair2().Invoke(ints));
    Show("AddInts", new Example.AddInts().Invoke(ints));
    Show("AddInts2", new Example.AddInts2().Invoke(ints));
    Show("AddDoubles", new Example.AddDoubles().Invoke(doubles));
    Show("AddDoubles2", new Example.AddDoubles2().Invoke(doubles));

    // Both lines print (3, 9, 27).
    Show("Powers", new Example.Powers().Invoke(3));
    Show("Powers2", new Example.Powers2().Invoke(3));

    // FactorialRec recurses through its own field, so it is given itself.
    Example.FactorialRec factorialRec = new Example.FactorialRec(null);
    // The self link has to be set before Invoke is called; without it the call for 5 would fail on
    // the null field instead of giving 120.
    factorialRec.factorial = factorialRec;
    // All three factorial forms print 120 for 5.
    Show("Factorial", new Example.Factorial().Invoke(5));
    Show("FactorialRec", factorialRec.Invoke(5));
    Show("FactorialByTail", new Example.FactorialByTail(new Example.FactorialTail()).Invoke(5));

    // Each loop hands the next value on to the following one; CubeLoop ends the chain.
    new Example.PlusOneLoop(new Example.SquareLoop(new Example.CubeLoop())).Invoke(1);

    // Every sum below comes to 1 + 2 + 3 = 6. SumCurriedPair gets 1 and the pair (2, 3) instead
    // and also gives 6.
    Tuple<int, int, int> triple = new Tuple<int, int, int>(1, 2, 3);
    Show("SumTriple", new Example.SumTriple().Invoke(triple));
    Show("SumTriple2", new Example.SumTriple2().Invoke(triple));
    Show("SumTriple3", new Example.SumTriple3().Invoke(triple));
    Show("SumCurried", FSharpFunc<int, int>.InvokeFast<int, int>(new Example.SumCurried(), 1, 2, 3));
    Show("SumCurried2", FSharpFunc<int, int>.InvokeFast<int, int>(new Example.SumCurried2(), 1, 2, 3));
    Show("SumCurried3", FSharpFunc<int, int>.InvokeFast<int, int>(new Example.SumCurried3(), 1, 2, 3));
    Show("SumCurried4", FSharpFunc<int, int>.InvokeFast<int, int>(new Example.SumCurried4(), 1, 2, 3));
    Show("SumCurriedPair", FSharpFunc<int, Tuple<int, int>>.InvokeFast<int>(new Example.SumCurriedPair(), 1, ints));
    Show("PartialSum", new Example.PartialSum(new Example.SumCurried()).Invoke(4));

    Show("Sine", new Example.Sine().Invoke(Math.PI / 2d));
    Show("AddContext", new Example.AddContext(10).Invoke(5));
    Show("ApplyTupled", new Example.ApplyTupled().Invoke(new Tuple<int, int, FSharpFunc<Tuple<int, int>, int>>(2, 3, new Example.AddPairTupled())));
    Show("ApplyCurried", new Example.ApplyCurried().Invoke(new Tuple<int, int, FSharpFunc<int, FSharpFunc<int, int>>>(5, 3, new Example.Subtract())));

    // The label printer takes a string and then an int, matching %s and then %i, and LabelFirstArg
    // applies them in that order.
    FSharpFunc<string, FSharpFunc<int, Microsoft.FSharp.Core.Unit>> label = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatLine<FSharpFunc<string, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<string, FSharpFunc<int, Microsoft.FSharp.Core.Unit>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Tuple<string, int>>("LabelFirstArg: %s %i"));
    FSharpFunc<string, int>.InvokeFast<Microsoft.FSharp.Core.Unit>(new Example.LabelFirstArg(label), "the answer is", 42);

    // ToList drives each state machine to its end, so every sequence prints as a finished list.
    Show("Squares", SeqModule.ToList<int>(new Example.Squares(0, null, 0, 0)));
    Show("Squares2", SeqModule.ToList<int>(new Example.Squares2(0, null, 0, 0)));
    Show("SquarePairs", SeqModule.ToList<Tuple<int, int>>(new Example.SquarePairs(0, null, 0, null)));
    Show("SquarePairs2", SeqModule.ToList<Tuple<int, int>>(new Example.SquarePairs2(0, null, 0, null)));
    Show("EvenSquarePairs", SeqModule.ToList<Tuple<int, int>>(new Example.EvenSquarePairs(0, null, 0, null)));

    // oneToSix comes from the range 1 to 6 with step 1, so it is [1; 2; 3; 4; 5; 6].
    FSharpList<int> oneToThree = ListModule.OfArray<int>(new int[] { 1, 2, 3 });
    FSharpList<int> oneToSix = SeqModule.ToList<int>(Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(1, 1, 6));
    Show("IncrementList", new Example.IncrementList().Invoke(oneToThree));
    Show("IncrementList2", new Example.IncrementList2().Invoke(oneToThree));
    // The inner filter runs first: GreaterThanTwo and then LessThanFive, giving [3; 4].
    Show("GreaterThanTwo, LessThanFive", ListModule.Filter<int>(new Example.LessThanFive(), ListModule.Filter<int>(new Example.GreaterThanTwo(), oneToSix)));
    Show("IsEven", ListModule.Filter<int>(new Example.IsEven(), oneToSix));
    Show("IsEven2", ListModule.Filter<int>(new Example.IsEven2(), oneToSix));
    Show("AtLeastThree", ListModule.Filter<int>(new Example.AtLeastThree(), SeqModule.ToList<int>(Microsoft.FSharp.Core.Operators.OperatorIntrinsics.RangeInt32(1, 1, 5))));
    Show("ToSquarePair", ListModule.Map<int, Tuple<int, int>>(new Example.ToSquarePair(), oneToThree));
    // Squares [1; 2; 3] first, then folds the squares from 0 to get 14.
    Show("Square, SumFolder", ListModule.Fold<int, int>(new Example.SumFolder(), 0, ListModule.Map<int, int>(new Example.Square(), oneToThree)));
    Show("Increment", ListModule.Map<int, int>(new Example.Increment(), oneToThree));
    Show("Increment2", ListModule.Map<int, int>(new Example.Increment2(), oneToThree));
    Show("Increment3", ListModule.Map<int, int>(new Example.Increment3(), oneToThree));
    Show("SortList", new Example.SortList().Invoke(ListModule.OfArray<int>(new int[] { 3, 1, 2 })));
    Show("ComposeLists", new Example.ComposeLists(new Example.MapList(new Example.Increment()), new Example.SortList()).Invoke(ListModule.OfArray<int>(new int[] { 3, 1 })));
    Show("QuickSort", new Example.QuickSort().Invoke(ListModule.OfArray<int>(new int[] { 3, 1, 3, 5 })));

    // MakePair needs two Specialize calls, while MakeSamePair and AddHundred need one each. Each
    // cast must name the specialized function type exactly.
    Show("MakePair", ((FSharpFunc<Tuple<int, string>, Tuple<int, string>>) ((FSharpTypeFunc) new Example.MakePair().Specialize<int>()).Specialize<string>()).Invoke(intAndString));
    Show("MakeSamePair", ((FSharpFunc<Tuple<int, int>, Tuple<int, int>>) new Example.MakeSamePair().Specialize<int>()).Invoke(new Tuple<int, int>(1, 2)));
    Show("AddHundred", ((FSharpFunc<Tuple<string, double>, Tuple<string, double>>) new Example.AddHundred().Specialize<string>()).Invoke(new Tuple<string, double>("a", 1.5)));
    // Each SumGeneric class gets its own ApplyToPair and specializes it to its element type.
    Show("SumGenericInts", new Example.SumGenericInts(new Example.ApplyToPair()).Invoke(ints));
    Show("SumGenericDoubles", new Example.SumGenericDoubles(new Example.ApplyToPair()).Invoke(doubles));
    Show("SumGenericStrings", new Example.SumGenericStrings(new Example.ApplyToPair()).Invoke(new Tuple<string, string>("ab", "cd")));

    // The type of report mirrors %i %g %s: int, then double, then string, ending in unit.
    FSharpFunc<int, FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>> report = Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatLine<FSharpFunc<int, FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<int, FSharpFunc<double, FSharpFunc<string, Microsoft.FSharp.Core.Unit>>>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, Tuple<int, double, string>>("ReportFirstArg: %i %g %s"));
    // ReportFirstArg is a plain one-argument FSharpFunc, so InvokeFast applies 7, 2.5 and "items"
    // one at a time through the wrappers.
    FSharpFunc<int, double>.InvokeFast<string, Microsoft.FSharp.Core.Unit>(new Example.ReportFirstArg(report), 7, 2.5, "items");
  }

  /// <summary>
  /// Prints one result after its label through F#'s printf.
  /// </summary>
  private static void Show<T>(string label, T value)
  {
    // The label becomes part of the format string, so a % in a label would be read as a format
    // specifier. %A prints the value in F#'s structured form, which is how the tuples and lists
    // appear.
    Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatLine<FSharpFunc<T, Microsoft.FSharp.Core.Unit>>(new Microsoft.FSharp.Core.PrintfFormat<FSharpFunc<T, Microsoft.FSharp.Core.Unit>, System.IO.TextWriter, Microsoft.FSharp.Core.Unit, Microsoft.FSharp.Core.Unit, T>(label + ": %A")).Invoke(value);
  }
}
