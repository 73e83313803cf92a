/*
 * Serializes a UserData to UTF-8 XML bytes and broadcasts them unreliably to all real-time
 * multiplayer participants through Play Game Services. Results are shown in the GUIText on the
 * object named Msg. Send serializes and broadcasts, Receive decodes the last sent bytes locally,
 * and incoming messages are decoded in the event handler.
 */
using UnityEngine;
using System.IO; //Для MemoryStream
using System.Xml; //Для XmlTextWriter
using System.Xml.Serialization; //Для XmlSerializer
using System.Text;

public class XMLtest : MonoBehaviour {
	public	GameObject	_Player;
	private UserData myData;
	private byte[] _data;
	private Vector3 VPosition;
	
	private void Start () {

		myData = new UserData();
	}
	/// <summary>
	/// Subscribing here and removing the handler in OnDisable keeps it attached only while the
	/// component is active.
	/// </summary>
	void OnEnable() {
		// real-time multiplayer events
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent += onRealTimeMessageReceivedEvent;
	}
	void OnDisable() {
		// real-time multiplayer events
		GPGMultiplayerManager.onRealTimeMessageReceivedEvent -= onRealTimeMessageReceivedEvent;
	}
	private void OnGUI () {
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GameObject.Find("Msg").GetComponent<GUIText>().text = "is signed in? "+PlayGameServices.isSignedIn();
		if (GUILayout.Button("Send")){
			// Serializing also broadcasts the bytes. A fresh UserData has x = 0, so the label
			// reads "was send: 0".
			_data = SerializeObject(myData);
			
			GameObject.Find("Msg").GetComponent<GUIText>().text = "was send: "+myData._iUser.x;
			Debug.Log(_data);
		}
		// Receive does nothing until Send has filled _data.
		if (GUILayout.Button("Receive") && _data != null){
			XmlSerializer mySerializer = new XmlSerializer(typeof(UserData));
			MemoryStream memoryStream = new MemoryStream(_data);
			XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
			UserData _Received = (UserData)mySerializer.Deserialize(memoryStream);
			GameObject.Find("Msg").GetComponent<GUIText>().text = "was receive: "+_Received._iUser.x;
			Debug.Log(_data);
		}		
	}
	/// <summary>
	/// The bytes must be UserData XML; any other payload makes Deserialize throw
	/// InvalidOperationException.
	/// </summary>
	void onRealTimeMessageReceivedEvent(string senderParticipantId, byte[] bytes) {

		XmlSerializer mySerializer = new XmlSerializer(typeof(UserData));
		MemoryStream memoryStream = new MemoryStream(bytes);
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		UserData _Mess = (UserData)mySerializer.Deserialize(memoryStream);

		GameObject.Find("Msg").GetComponent<GUIText>().text = "onRealTimeMessageReceivedEvent. senderParticipantId: " + senderParticipantId + ", message length: " + bytes.Length + " x:"+_Mess._iUser.x;
	}
	private byte[] SerializeObject(object pObject) {
		string XmlizedString = null;
		MemoryStream memoryStream = new MemoryStream();
		XmlSerializer xs = new XmlSerializer(typeof(UserData));
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
		xs.Serialize(xmlTextWriter, pObject);
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;

		GPGMultiplayer.sendUnreliableRealtimeMessageToAll(memoryStream.ToArray());

		return memoryStream.ToArray();
	}
}

/// <summary>
/// XmlSerializer needs the public parameterless constructor and writes only public fields; a null
/// name is left out of the XML.
/// </summary>
public class UserData
{
	public DemoData _iUser;
	public struct DemoData
	{
		public string name;
		public float x;
		public float y;
		public float yzz;
		public float z;
	}
	public UserData()
	{
		
	}
}
