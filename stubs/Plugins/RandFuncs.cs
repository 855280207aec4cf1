// Stand-in for the RandomSample package: shuffling and sampling without repeats, on UnityEngine.Random.
// The scripts name RandFuncs both with `using RandomSample` and without it, so it stands in both places.
namespace RandomSample
{
	public class RandFuncs
	{
		/// <summary>Shuffles the array in place.</summary>
		public static void Shuffle(int[] a)
		{
			for (int i = a.Length - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				int t = a[i]; a[i] = a[j]; a[j] = t;
			}
		}

		/// <summary>k distinct values of 0..n-1, in random order.</summary>
		public static int[] SampleRemove(int n, int k)
		{
			int[] all = new int[n];
			for (int i = 0; i < n; i++) all[i] = i;
			Shuffle(all);
			int[] result = new int[k];
			System.Array.Copy(all, result, k);
			return result;
		}
	}
}

public class RandFuncs : RandomSample.RandFuncs { }
