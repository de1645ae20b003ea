/*
 * Solves the sliding puzzle by dragging, using a breadth-first table. The table runs outward from
 * the solved board and maps every reachable board to the board one move nearer the goal. Board
 * reads sprite positions into slots, and Cell and Screen turn slots into touch coordinates. The
 * solve test follows the table step by step and checks each read-back board. Other tests check
 * that random starts are always in the table, and that blocked drags, a short drag, or a second
 * drag during a slide move nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class PuzzleTests
{
	// A board is 9 slots, slot (x+1)*3 + (y+1) for the cell at x, y; it holds tile k as k+1 and
	// the empty cell as 0. Solved: tile k in slot k, the empty cell in slot 8.
	static readonly int[] Goal = { 1, 2, 3, 4, 5, 6, 7, 8, 0 };
	/// <summary>
	/// Reads the board as a base-9 number, one digit per slot, so each layout gets its own key.
	/// </summary>
	static long Key(int[] b) => b.Aggregate(0L, (a, v) => a * 9 + v);

	/// <summary>
	/// Slots differing by 3 differ in x, and by 1 in y. For example, centre slot 4 gives 1, 7, 3,
	/// 5.
	/// </summary>
	static IEnumerable<int> Neighbours(int slot)
	{
		if (slot >= 3) yield return slot - 3;
		if (slot < 6) yield return slot + 3;
		if (slot % 3 > 0) yield return slot - 1;
		if (slot % 3 < 2) yield return slot + 1;
	}

	/// <summary>Every board that can reach the goal, with the board one move nearer to it.</summary>
	static readonly Lazy<Dictionary<long, int[]>> Nearer = new Lazy<Dictionary<long, int[]>>(() =>
	{
		// The goal maps to null, which ends the solving walk. Each other board maps to the board
		// it was first reached from, which is one move nearer.
		var nearer = new Dictionary<long, int[]> { [Key(Goal)] = null };
		var queue = new Queue<int[]>(new[] { Goal });
		while (queue.Count > 0)
		{
			var b = queue.Dequeue();
			int empty = Array.IndexOf(b, 0);
			foreach (int n in Neighbours(empty))
			{
				var c = (int[])b.Clone();
				(c[empty], c[n]) = (c[n], 0);
				// TryAdd keeps only the first, shortest route to each board. Only boards reachable
				// from the goal ever become keys.
				if (nearer.TryAdd(Key(c), b)) queue.Enqueue(c);
			}
		}
		return nearer;
	});

	static int[] Board()
	{
		var b = new int[9];
		for (int k = 0; k < 8; k++)
		{
			var p = GameObject.Find("puzzle/Sprite_" + k).transform.position;
			// Sprites sit at -1, 0 or 1 on each axis. For example, a sprite at (0, 1) fills slot 1
			// * 3 + 2 = 5.
			b[(int)Math.Round(p.x + 1) * 3 + (int)Math.Round(p.y + 1)] = k + 1;
		}
		return b;
	}

	/// <summary>
	/// Inverse of the slot formula: slot 5 gives (0, 1).
	/// </summary>
	static Vector3 Cell(int slot) => new Vector3(slot / 3 - 1, slot % 3 - 1, 0);
	/// <summary>
	/// World x ±2.8125 maps to screen x 0 to 1080, and world y ±5 maps to 0 to 1920. For example,
	/// world (0, 0) gives 540 960.
	/// </summary>
	static string Screen(Vector3 w) => $"{(w.x / 2.8125f + 1) * 540} {(w.y / 5 + 1) * 960}";

	/// <summary>Drags the tile in a slot 1.3 cells along a direction.</summary>
	static void Drag(int from, Vector3 direction)
	{
		Vector3 a = Cell(from);
		// A drag of 1.3 cells reaches past the neighbouring cell. The 0.65-second wait comes
		// before the board is read again.
		Do($"drag {Screen(a)} {Screen(a + direction * 1.3f)}", "wait 0.65");
	}

	[Fact]
	public void AShuffledBoardSolvedByDragsEndsWithTheMarkTheUnlockAndTheTower()
	{
		Start("Puzzle_Main", ("UnlockedFloors", 6));
		Do("wait 2.8");
		var board = Board();
		Assert.NotEqual(Key(Goal), Key(board));
		// Stops at the goal's null entry. A board missing from the table would throw here.
		while (Nearer.Value[Key(board)] is int[] next)
		{
			int from = Array.IndexOf(next, 0);
			// The tile to move is in the slot that is empty in the next board. It is dragged
			// toward the current empty cell.
			Drag(from, Cell(Array.IndexOf(board, 0)) - Cell(from));
			board = Board();
			Assert.Equal(Key(next), Key(board));
		}
		Assert.Equal("Finished!", Text("Canvas/timer.text"));
		Do("wait 1.5");
		Assert.StartsWith("Your score is ", Text("Canvas/timer.text"));
		Assert.NotEqual("Your score is F", Text("Canvas/timer.text"));
		Assert.Equal(7, Pref("UnlockedFloors"));
		Do("wait 2.1");
		Assert.Equal("Tower", Scene);
	}

	[Fact]
	public void TheStartingLayoutIsSolvableOverManyLoads()
	{
		Start("Puzzle_Main");
		for (int i = 0; i < 40; i++)
		{
			Application.LoadLevel("Puzzle_Main");
			Do("wait 2.8");
			// Being in the table means the board can reach the goal.
			Assert.True(Nearer.Value.ContainsKey(Key(Board())));
		}
	}

	[Fact]
	public void ADragTowardAnotherTileOrTheBorderMovesNothing()
	{
		Start("Puzzle_Main");
		Do("wait 2.8");
		var board = Board();
		// The first tile that has a tiled neighbour is dragged into that neighbour.
		int tile = Enumerable.Range(0, 9).First(s => board[s] != 0 && Neighbours(s).Any(n => board[n] != 0));
		Drag(tile, Cell(Neighbours(tile).First(n => board[n] != 0)) - Cell(tile));
		// Slots 0, 3 and 6 have y = -1, so dragging down pushes off the board.
		Drag(new[] { 0, 3, 6 }.First(s => board[s] != 0), Vector3.down);
		Assert.Equal(Key(board), Key(Board()));
	}

	[Fact]
	public void ATapAfterAShortDragAndASecondDragWhileATileMovesMoveNothing()
	{
		Start("Puzzle_Main");
		Do("wait 2.8");
		var board = Board();
		int empty = Array.IndexOf(board, 0);
		int[] tiles = Neighbours(empty).ToArray();
		// A point 0.3 cells beyond the empty cell, on the far side from the tile.
		Vector3 Past(int tile) => Cell(empty) + (Cell(empty) - Cell(tile)) * 0.3f;
		// This drag stops halfway to the empty cell, and the tap beyond it must not finish the
		// move.
		Do($"drag {Screen(Cell(tiles[0]))} {Screen((Cell(tiles[0]) + Cell(empty)) / 2)}", $"tap {Screen(Past(tiles[0]))}", "wait 0.65");
		Assert.Equal(Key(board), Key(Board()));
		Do($"drag {Screen(Cell(tiles[0]))} {Screen(Past(tiles[0]))}", $"drag {Screen(Cell(tiles[1]))} {Screen(Past(tiles[1]))}", "wait 0.65");
		(board[empty], board[tiles[0]]) = (board[tiles[0]], 0);
		Assert.Equal(Key(board), Key(Board()));
	}
}
