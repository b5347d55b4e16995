/*
 * Handles lists kept as comma-separated strings, with items addressed by 1-based position.
 * GetItemPos and GetItemCount do the reading; most editing methods walk the items and build a new
 * string through AddItem, so inputs are left as they are apart from the ref list of SortItem.
 * Numeric methods read items with int.TryParse, so text that fails to parse counts as 0. Since
 * GetItemPos rescans from the start on every call, most methods take time quadratic in list
 * length.
 */
using System;
using UnityEngine;

public class Module : MonoBehaviour
{	
	public bool touchKlikBegan(){
		
		return false;
	}
	
	/// <summary>
	/// Joins every integer from start to finish inclusive, counting up or down: (3,5) gives
	/// "3,4,5", (5,3) gives "5,4,3", (4,4) gives "4".
	/// </summary>
	public string CreateSequensialNumber(int start, int finish){
	
		string retVal = string.Empty;
		if(start <= finish)
		{
			for(int i = start; i <= finish; i++){
				retVal += i.ToString();
				if(i < finish) {
					retVal += ",";
				}
			}
			
		}
		else if(start > finish)
		{
			for(int i = start; i >= finish; i--){
				retVal += i.ToString();
				if(i > finish) {
					retVal += ",";
				}
			}
		}
		return retVal;
	}
	
	/// <summary>
	/// Scans character by character, resetting the buffer at each comma. For "a,b,c", pos 2 returns
	/// "b"; pos 0 or 1 returns "a"; pos 4 still returns "c", because the final check clears the
	/// result only when pos exceeds the item count plus one, so pos 5 returns empty.
	/// </summary>
	public string GetItemPos(string pstr, int pos){
		string retVal = string.Empty;
		int n = 1;	
		for(int i = 0, j = pstr.Length; i < j; i++){
			if(pstr.Substring(i , 1) == ",") {
				if(n >= pos) {
					return retVal;
				}
				retVal = string.Empty;
				n += 1;
			}else {
				retVal += pstr.Substring(i , 1);
			}
			
			
			
		}
		if (n+1 < pos) {
			retVal = string.Empty;
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Counts commas plus one, so an empty string counts as one empty item.
	/// </summary>
	public int GetItemCount(string pstr){
		int retVal = 1;
		if (pstr == string.Empty) {
			return retVal;
		}
		
		for(int i = 0, j = pstr.Length; i < j; i++){
			if(pstr.Substring(i , 1) == ",")
				retVal += 1;
		}
		return retVal;
	}
	
	/// <summary>
	/// Rebuilds the list 4 to 8 times, since rounds is 5 to 9 and the loop starts at 1. Each pass
	/// takes items at random from the front (a) or back (b) of the previous pass, so every item is
	/// used once. Example pass on "a,b,c" with coins 1, 2, 1: a, then c, then b, giving "a,c,b".
	/// </summary>
	public string RandomItemInString(string pstr) {
		int flipCoin;
		string tempString = pstr;
		string retVal = string.Empty;
		int itemCount = GetItemCount(pstr);
		int rounds = UnityEngine.Random.Range(5,10);
		int a = 1, b = itemCount;
		
		for(int i = 1; i < rounds; i++){
			if (retVal != string.Empty) {
				tempString = retVal;
				retVal = string.Empty;
			}
			
			a = 1;
			b = itemCount;
			for(int j = 1; j <= itemCount; j++){
				flipCoin = UnityEngine.Random.Range(1,3);
				if(flipCoin == 1){
					retVal += GetItemPos(tempString,a);
					a += 1;
				}else {
					retVal += GetItemPos(tempString,b);
					b -= 1;
				}
				
				if (j < itemCount) {
					retVal += ",";
				}
			}
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Returns the 1-based position of the first exact match, or -1 when there is none or the
	/// source is empty.
	/// </summary>
	public int CheckItem(string stringToFind, string sourceString){
		if(sourceString == string.Empty) { return -1;}
		int r = GetItemCount(sourceString);
		for(int i = 1; i <= r; i++){
			if(GetItemPos(sourceString,i) == stringToFind) {
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Appending to an empty list gives just the new item, so rebuilding a list that starts with an
	/// empty item drops it: ",b" rebuilt item by item becomes "b".
	/// </summary>
	public string AddItem(string sourceString,string addString){
		string retVal = sourceString;
		
		if(retVal == string.Empty){retVal += addString;}
		else {
			retVal = retVal + "," + addString;
		}
		return retVal;
	}
	
	/// <summary>
	/// Inserts before item pos: "a,b,c" with "x" at 2 gives "a,x,b,c"; a pos beyond the count, or
	/// an empty source, appends instead.
	/// </summary>
	public string AddItem(string sourceString,string addString, int pos){
		string retVal = string.Empty;
		string str = string.Empty;
		int r = GetItemCount(sourceString);
		
		if (pos > r || sourceString == string.Empty) {
			retVal = AddItem(sourceString,addString);
			Debug.Log("item Created!");
		}else {
			for(int i = 1; i < r+1; i++){
				str = GetItemPos(sourceString,i);
				if(i == pos){
					retVal = AddItem(AddItem(retVal,addString), str);
					
				}else {
					retVal = AddItem(retVal, str);
				}
				
			}
		}
		
		return retVal;
	}
	
	public string CutText(string sourceString,int pos) {
		string retVal = string.Empty;
		string str = string.Empty;
		int r = GetItemCount(sourceString);
		
		
		for(int i = 1; i <= r; i++){
			str = GetItemPos(sourceString,i);
			if(i != pos) {
				retVal = AddItem(retVal, str);
			}
		}
		
		return retVal;
	}
	
	public string CutText(string sourceString,int fromPos, int toPos) {
		string retVal = string.Empty;
		string str = string.Empty;
		int r = GetItemCount(sourceString);
		
		for(int i = 1; i <= r; i++){
			str = GetItemPos(sourceString,i);
			if(i < fromPos || i > toPos) {
				retVal = AddItem(retVal, str);
			}
		}
		
		
		return retVal;
	}
	
	public string CutText(string sourceString,string stringToCut) {
		string retVal = string.Empty;
		string str = string.Empty;
		int r = GetItemCount(sourceString);
		
		for(int i = 1; i <= r; i++){
			str = GetItemPos(sourceString,i);
			if(str != stringToCut) {
				retVal = AddItem(retVal, str);
			}
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Replaces only the first item equal to oldString: "a,b,a" with "x" gives "x,b,a".
	/// </summary>
	public string SwapItem(string sourceString, string oldString, string newString){
		if(sourceString == string.Empty) return string.Empty;
		string retVal = string.Empty;
		int r = GetItemCount(sourceString);
		bool firstOnly = false;
		
		for(int i = 1; i <= r; i++){
			
			if(GetItemPos(sourceString,i) == oldString){
				if (!firstOnly) {
					retVal = AddItem(retVal, newString);
					firstOnly = true;
				}else {
					retVal = AddItem(retVal, oldString);
				}
			}else {
				retVal = AddItem(retVal, GetItemPos(sourceString,i));
			}
		}
		return retVal;
	}
	
	/// <summary>
	/// A pos outside 1..count returns the list unchanged.
	/// </summary>
	public string SwapItemByPos(string sourceString, int pos, string swapString){
		if(sourceString == string.Empty) return string.Empty;
		string retVal = string.Empty;
		int r = GetItemCount(sourceString);
		bool firstOnly = false;
		
		for(int i = 1; i <= r; i++){
			
			if(i == pos){
				if (!firstOnly) {
					retVal = AddItem(retVal, swapString);
					firstOnly = true;
				}
			}else {
				retVal = AddItem(retVal, GetItemPos(sourceString,i));
			}
		}
		return retVal;
	}
	
	/// <summary>
	/// Bubble sorts items ascending by integer value, then reverses the result when inverse is set;
	/// items keep their original text.
	/// </summary>
	public string SortItem(string sourceString, bool inverse) {
		int r = GetItemCount(sourceString);
		
		int temp;
		int temp2;
		
		string returnBack;
		
		for(int i = r; i >= 1; i--){
			for(int j = 1; j <= i; j++){
				int.TryParse(GetItemPos(sourceString,j), out temp);
				// When j equals the count, j+1 reads the last item again, so both values match and
				// no swap happens.
				int.TryParse(GetItemPos(sourceString,j+1), out temp2);
				
				if(temp > temp2){
					// Both GetItemPos arguments read the string from before this assignment, so
					// items j and j+1 trade places: "3,1" becomes "1,3".
					sourceString = SwapItemByPos(SwapItemByPos(sourceString,j+1, GetItemPos(sourceString, j)),j, GetItemPos(sourceString, j+1));
				}
			}
		}
		
		if(inverse) {
			returnBack = string.Empty;
			for(int a = r; a >= 1; a--){
				returnBack = AddItem(returnBack,GetItemPos(sourceString,a));
			}
			sourceString = returnBack;
		}
		
		return sourceString;
	}
	
	/// <summary>
	/// Applies each swap and the reversal to sortOtherString too, keeping a paired list aligned:
	/// "3,1" with "c,a" gives "1,3" and "a,c".
	/// </summary>
	public string SortItem(string sourceString, bool inverse, ref string sortOtherString) {
		int r = GetItemCount(sourceString);
		string sortOtherStr = sortOtherString;
		
		int temp;
		int temp2;
		
		string returnBack;
		string returnBack2;
		
		for(int i = r; i >= 1; i--){
			for(int j = 1; j <= i; j++){
				int.TryParse(GetItemPos(sourceString,j), out temp);
				int.TryParse(GetItemPos(sourceString,j+1), out temp2);
				
				if(temp > temp2){
					sourceString 	= SwapItemByPos(SwapItemByPos(sourceString,j+1, GetItemPos(sourceString, j)),j, GetItemPos(sourceString, j+1));
					sortOtherStr 	= SwapItemByPos(SwapItemByPos(sortOtherStr,j+1, GetItemPos(sortOtherStr, j)),j, GetItemPos(sortOtherStr, j+1));
				}
			}
		}
		
		if(inverse) {
			returnBack 	= string.Empty;
			returnBack2  	= string.Empty;
			for(int a = r; a >= 1; a--){
				returnBack = AddItem(returnBack,GetItemPos(sourceString,a));
				returnBack2 = AddItem(returnBack2, GetItemPos(sortOtherStr,a));
			}
			sourceString = returnBack;
			sortOtherString = returnBack2;
		}
		else {
			sortOtherString = sortOtherStr;
		}
		
		return sourceString;
		
	}
	
	/// <summary>
	/// An empty string reads as one item that fails to parse, so it returns 0.
	/// </summary>
	public int FindGreatest(string sourceString){
		int r = GetItemCount(sourceString);
		int retVal = int.MinValue;
		int temp = 0;
		
		for(int i = 1; i <= r; i++){
			int.TryParse(GetItemPos(sourceString,i), out temp);
			
			if(temp > retVal) {
				retVal = temp;
			}
		}
		
		
		return retVal;
	}
	
	public int FindGreatest(string sourceString, ref int idx){
		int r = GetItemCount(sourceString);
		int retVal = int.MinValue;
		int temp = 0;
		
		for(int i = 1; i <= r; i++){
			int.TryParse(GetItemPos(sourceString,i), out temp);
			
			if(temp > retVal) {
				retVal = temp;
			}
		}
		// The second pass leaves idx at the last position holding the maximum: "5,2,5" returns 5
		// with idx 3. The maximum is always one of the items, so idx is always written.
		for(int j = 1; j <= r; j++){
			int.TryParse(GetItemPos(sourceString,j), out temp);
			if (temp == retVal) {
				idx = j;
			}
		}
		
		return retVal;
	}
	
	public int FindSmallest(string sourceString){
		int r = GetItemCount(sourceString);
		int retVal = int.MaxValue;
		int temp = 0;
		
		for(int i = 1; i <= r; i++){
			int.TryParse(GetItemPos(sourceString,i), out temp);
			
			if(temp < retVal) {
				retVal = temp;
			}
		}
		
		
		return retVal;
	}
	
	public int FindSmallest(string sourceString, ref int idx){
		int r = GetItemCount(sourceString);
		int retVal = int.MaxValue;
		int temp = 0;
		
		for(int i = 1; i <= r; i++){
			int.TryParse(GetItemPos(sourceString,i), out temp);
			
			if(temp < retVal) {
				retVal = temp;
			}
		}
		for(int j = 1; j <= r; j++){
			int.TryParse(GetItemPos(sourceString,j), out temp);
			if (temp == retVal) {
				idx = j;
			}
		}
		
		
		return retVal;
	}
}
