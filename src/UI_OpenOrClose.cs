/*
 * Forwards a button click to UI_All.OpenOrClose_UI, opening or closing the panel numbered
 * Panel_ID.
 */
using UnityEngine;

public class UI_OpenOrClose : MonoBehaviour 
{
	public int Panel_ID; // 对应的面板编号
	public bool Open = true; // 是否为开启模式
	
	// 当按下按钮触发该组件脚本的“点击事件”
	void OnClick()
	{
		// 呼叫UI开关，参数一为对应的面板编号，参数二为是否为开启
		UI_All.OpenOrClose_UI(Panel_ID,Open);
	}
}
