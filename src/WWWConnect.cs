using System.Collections;
using UnityEngine;
using LitJson;


public class WWWConnect : MonoBehaviour
{
	private WWW www;
	private WWWForm form;
	
	public static string url = "http://server.example:28080/coinpush-server/JsonServer";
	public static long sid=3144603493810176001L;
	public static long uid= 3144603493810110465L;
	public static string accountName=string.Empty;
	public static string accountPsw=string.Empty;
	
	void Start ()
	{
		// Lets LitJson fill long fields such as sid and uid from JSON numbers it reads as int, by
		// widening the value.
		JsonMapper.RegisterImporter<int, long>(delegate(int value) {
           return value;
           });
	}
	
	void Update ()
	{
		
	}
	void OnGUI ()
	{
		if (GUI.Button (new Rect (0, 100, 100, 30), "GenAccount")) {
			GenCounterRequest req = new GenCounterRequest();
			// sid is 0 here, unlike the spin and order requests, which send the stored session
			// ids.
			req.sid=0L;
			req.lang=0;
			req.version="1.0.0";
			req.channel="-1";
			req.device="iphone";
			req.os="9.3.2";
			string requestJson=req.toJson() ;
			Debug.Log("requestJson="+requestJson);
			www=new WWW(url,System.Text.Encoding.UTF8.GetBytes(requestJson));
			StartCoroutine(GenCounterRequest(www));
		}
		
		if (GUI.Button (new Rect (0, 150, 100, 30), "UserLogin")) {
			UserLoginRequest  req = new UserLoginRequest();
			req.sid=0L;
			// accountName and accountPsw stay empty until a GenAccount reply has set them, so
			// GenAccount has to finish before this request.
			req.userName=accountName;
			req.passwd=accountPsw;
			req.otherName=accountName;
			req.lang=0;
			req.version="1.0.0";
			req.channel="0";
			req.device="iphone";
			req.os="9.3.2";
			string requestJson=req.toJson();
			Debug.Log("UserLogin request userName="+req.userName);
			www=new WWW(url,System.Text.Encoding.UTF8.GetBytes(requestJson));
			StartCoroutine(UserLoginRequest(www));
		}
		if (GUI.Button (new Rect (0, 200, 100, 30), "SpinResult")) {
			SpinResultRequest req = new SpinResultRequest();
			req.other=string.Empty;
			req.sid=sid;
			req.uid=uid;
			string requestJson=req.toJson();
			Debug.Log("requestJson="+requestJson);
			www=new WWW(url,System.Text.Encoding.UTF8.GetBytes(requestJson));
			StartCoroutine(SpinResult(www));
		}
		if (GUI.Button (new Rect (0, 250, 100, 30), "OrderTest")) {
			OrderIdRequest req = new OrderIdRequest();
			req.sid = sid;
			req.uid = uid;
			req.channel = "0";
			req.iapId = "1";
			req.iapName="1元礼包";
			req.rmb = "1";
			req.orderLen=32;
			req.other= string.Empty;
			string requestJson=req.toJson();
			Debug.Log("requestJson="+requestJson);
			www=new WWW(url,System.Text.Encoding.UTF8.GetBytes(requestJson));
			StartCoroutine(OrderId(www));
		}
	}
	IEnumerator OrderId(WWW www)
   {
		// Yielding the WWW suspends the coroutine until the transfer completes; error is non-null
		// when it failed.
		yield return www;
		if (www.error != null)
		{
			Debug.Log("fail to request..."+www.error);
		}else if(www.isDone){
			Debug.Log("response="+www.text);
			OrderIdResponse res=CommBean.fromJson<OrderIdResponse>(www.text);
			string orderId= res.orderId;
			
			// Posts the orderId from the first reply, together with the current sid and uid, as
			// the second step of the order flow.
			string requestJson= new OrderResultRequest(){sid=sid,uid=uid,orderId=orderId}.toJson();
			www= new WWW(url, System.Text.Encoding.UTF8.GetBytes(requestJson));
			StartCoroutine(OrderResult(www));
			Debug.Log("requestJson="+res.toJson());
		}
	}
	
	IEnumerator OrderResult(WWW www)
   {
		yield return www;
		if (www.error != null)
		{
			Debug.Log("fail to request..."+www.error);
		}else if(www.isDone){
			Debug.Log("response="+www.text);
			OrderResultResponse res=CommBean.fromJson<OrderResultResponse>(www.text);
			Debug.Log("requestJson="+res.toJson());
		}
	}
	IEnumerator UserLoginRequest(WWW www)
   {
		yield return www;
		if (www.error != null)
		{
			Debug.Log("fail to request..."+www.error);
		}else if(www.isDone){
			Debug.Log("response="+www.text);
			UserLoginResponse res=CommBean.fromJson<UserLoginResponse>(www.text);
			// Overwrites the stored ids, so later spin and order requests use this login's
			// session.
			sid=res.sid;
			uid=res.uid;
			Debug.Log("requestJson="+res.toJson());
		}
	}
	IEnumerator GenCounterRequest(WWW www)
   {
		yield return www;
		if (www.error != null)
		{
			Debug.Log("fail to request..."+www.error);
		}else if(www.isDone){
			// The raw body is not logged here; only the user name is logged, after decoding.
			Debug.Log("response received");
			GenCounterResponse res=CommBean.fromJson<GenCounterResponse>(www.text);
			sid=res.sid;
			uid=res.uid;
			accountName=res.userName;
			accountPsw=res.passwd;
			Debug.Log("GenCounter userName="+res.userName);
		}
	}
	IEnumerator SpinResult(WWW www)
   {
		yield return www;
		if (www.error != null)
		{
			Debug.Log("fail to request..."+www.error);
		}else if(www.isDone){
			Debug.Log("response="+www.text);
			SpinResultResponse res=CommBean.fromJson<SpinResultResponse>(www.text);
			Debug.Log("requestJson="+res.toJson());
		}
	}
}
