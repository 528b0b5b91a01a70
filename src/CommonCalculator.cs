using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public static class CommonCalculator {
	
	/// <summary>
	/// パーセントリストから該当番号を導く
	/// </summary>
	/// <returns>該当番号（要素数と同じ場合は該当なし）</returns>
	/// <param name="perList">パーセントリスト</param>
	public static int DetermineFromPercentList(List<int> perList){
		var floatList = new List<float>();
		foreach(var per in perList){
			floatList.Add(per);
		}
		return DetermineFromPercentList(floatList);
	}
	
	/// <summary>
	/// パーセントリストから該当番号を導く
	/// </summary>
	/// <returns>該当番号（要素数と同じ場合は該当なし）</returns>
	/// <param name="perList">パーセントリスト</param>
	public static int DetermineFromPercentList(List<float> perList){
		float total = 0f;
		foreach(float per in perList){
			total += per;
		}
		// Picks a weighted index. For example, with [30, 70] and rand 45, 45 - 30 = 15 is not
		// below 0, then 15 - 70 < 0, so the result is 1. If no weight takes rand below 0 (an empty
		// list, or rand equal to total), the result is Count.
		float rand = Random.Range (0f, total);
		int i = 0;
		for (; i < perList.Count; i++) {
			rand -= perList[i];
			if (rand < 0){
				break;
			}
		}
		return i;
	}
	
	/// <summary>
	/// パーセント確立判定
	/// </summary>
	/// <returns>trueで該当、falseで外れ</returns>
	/// <param name="percent">パーセント</param>
	public static bool DetectFromPercent(int percent){
		return DetectFromPercent((float)percent);
	}
	
	/// <summary>
	/// パーセント確立判定
	/// </summary>
	/// <returns>trueで該当、falseで外れ</returns>
	/// <param name="percent">パーセント</param>
	public static bool DetectFromPercent(float percent){
		// Scales by the number of decimal digits so fractions keep their precision. For 12.5:
		// base100 = 10, compbase = 1000, perbase = 125, and the int Range gives 0..999, so the
		// chance is 12.5%. For 30, compbase is 100 and the chance is 30%.
		int decimalNum = 0;
		if(percent.ToString(CultureInfo.InvariantCulture).IndexOf(".") > 0){
			decimalNum = percent.ToString(CultureInfo.InvariantCulture).Split (".")[1].Length;
		}
		int base100 = (int)Mathf.Pow(10f, decimalNum);
		int compbase = 100 * base100;
		int perbase = (int)(base100 * percent);
		return perbase > Random.Range(0, compbase);
	}
	
	/// <summary>
	/// 2点地点の角度を取得
	/// </summary>
	/// <returns>角度</returns>
	/// <param name="p1">開始地点</param>
	/// <param name="p2">終了地点</param>
	public static float GetAim(Vector2 p1, Vector2 p2){
		//first get the direction vector by subtracting one postion from
		//the other.
		float dirx = p2.x - p1.x;
		float diry = p2.y - p1.y;
		
		//Now get the angle in randians using Atan2. This
		// returns the inverse tan of diry/dirx with a result
		// between +PI and -PI
		float angle = Mathf.Atan2(diry,dirx);
		
		// Degrees in -180..180 from the +x axis. (0,0) to (0,1) gives 90.
		return angle*Mathf.Rad2Deg;
	}
	
	/// <summary>
	/// 2点地点の3次元方向を取得、正規化ベクトル
	/// </summary>
	/// <returns>指定方向ベクトル</returns>
	/// <param name="start">開始地点</param>
	/// <param name="goal">終了地点</param>
	public static Vector3 GetDirection(Vector3 start, Vector3 goal){
		var difference = goal - start;
		var magnitude = difference.magnitude;
		var direction = difference / magnitude;
		return direction;
	}
	
	/// <summary>
	/// 色の簡易的な距離を取得
	/// </summary>
	/// <returns>色の簡易的な距離</returns>
	/// <param name="color1">色1</param>
	/// <param name="color2">色2</param>
	public static float GetColorDistance(Color color1, Color color2){
		// Alpha is ignored. For colours in 0..1 the result is in 0..3.
		float distance = 0f;
		distance += Mathf.Abs(color1.r - color2.r);
		distance += Mathf.Abs(color1.g - color2.g);
		distance += Mathf.Abs(color1.b - color2.b);
		return distance;
	}
}
