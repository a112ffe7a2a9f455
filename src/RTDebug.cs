/*
 * Holds one persistent debug object that other code calls into. Awake keeps the first instance
 * alive across scene loads and destroys later copies. Its public methods reset PlayerPrefs, switch
 * scenes, start screen capture and sharing, and send test HTTP requests to testServer. NtpTime
 * asks that same host for an NTP timestamp and falls back to LocalTime, so both return
 * milliseconds since 1900 UTC. Start can also log the runtime memory of loaded textures.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

    
public class RTDebug : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake, and other code reaches the surviving object through this field.
    /// </summary>
    public static RTDebug instance = null;

    // Test server of jsonTest, webTimeTest and NtpTime.
    public static string testServer = "203.0.113.10";
    
    //백그라운드 실행
    [Tooltip("백그라운드에서도 돌아갈지 여부")]
    public bool runInBackground = false;

    //텍스쳐 메모리 사용량 디버깅
    [Tooltip("텍스쳐 메모리 사용량 화면 로그로 보기")]
    public bool isViewTextureSizeLog = false;

    //튜토리얼보기
    [Tooltip("튜토리얼 강제보기")]
    public bool isDebugTutorial = false;


    void Awake()
    {
        //이 객체에 인스턴스가 없다면 할당
        if (instance == null)
            instance = this;
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        
        Application.runInBackground = runInBackground;

        // Creates the "use" key with the value 0 on first run only, and leaves an existing value
        // as it is.
        if (!PlayerPrefs.HasKey("use"))
            PlayerPrefs.SetInt("use", 0);
    }

    #region 앱스토어 리뷰
    public void btnDataAllReset()
    {
        PlayerPrefs.DeleteAll();
    }

    public void DataAllReset()
    {
        PlayerPrefs.DeleteAll();
    }
    public void btnRateRequest()
    {
        GameManager.instance.GetComponentInChildren<Appstore>().onViewAppstore();
    }

    public void titleScene()
    {
        GameManager.instance.OnTitleScene();
    }
#endregion

    public void testDebug3()
    {
        

    }

    public void testDebug4()
    {
        jsonTest();
        
    }

    static int CompareInt(int x, int y)
    {
        // Returns the larger argument, e.g. (3, 7) gives 7.
        return x < y ? y : x;
    }

    void print(List<int> list)
    {
        foreach (int value in list)
        {
        }
    }

    #region 랜덤 검증
    public void randomTest()
    {
        Brilalia.RTRandom.InitSeed(1);
        for (int i = 0; i < 100; i++)
        {
        }
    }

    #region MWC 알고리즘
    /// <summary>
    /// State of the two multiply-with-carry halves; seed replaces only m_w and puts m_z back to its
    /// start value.
    /// </summary>
    int m_w = 123456789;
    int m_z = 987654321;
    int mask = -1; 

    void seed(int i)
    {
        m_w = i;
        m_z = 987654321;
    }
    double random()  
    {
        // Each half multiplies its low 16 bits by a constant and adds its high 16 bits as the
        // carry, wrapping on int overflow in C#'s default unchecked context.
        m_z = (36969 * (m_z & 65535) + ((m_z >> 16) & 65535)) & mask;
        m_w = (18000 * (m_w & 65535) + ((m_w >> 16) & 65535)) & mask;

        // Joins the halves into one signed 32-bit value; dividing by 2^32 gives a value in [-0.5,
        // 0.5), and adding 0.5 moves it into [0, 1).
        double result = ((m_z << 16) + m_w) & mask;
        result /= 4294967296;
        return result + 0.5;
    }
    #endregion

    /// <summary>
    /// Reorders only accessList, which holds indices into originList, so that the indices point at
    /// values in descending order; originList itself is not changed. Example: values [5, 9, 2] with
    /// indices [0, 1, 2] end as [1, 0, 2]. accessList needs at least originList.Count valid
    /// indices.
    /// </summary>
    void selectionSort(List<int> originList, List<int> accessList)
    {     
        for (int i = 0; i < originList.Count - 1; i++)
        {
            int min = i;
            for (int j = i + 1; j < originList.Count; j++)
            {
                if (originList[accessList[j]] > originList[accessList[min]])
                    min = j;
            }

            int temp = accessList[min];
            accessList[min] = accessList[i];
            accessList[i] = temp;
        }       
    }
#endregion

    #region 웹타임 정확한 시간 확보하기
    //웹 타임 테스트 구간
    void webTimeTest()
    {
        // Sends a GET for t.php to testServer, and the coroutine reads the reply once the request
        // finishes.
        WWW web = new WWW("http://" + testServer + "/t.php");
        StartCoroutine(waitforRequestTime(web));
    }

    IEnumerator waitforRequestTime(WWW www)
    {
        yield return www;

        // Convert.ToDateTime throws a FormatException if the body is not a date it can parse.
        DateTime dt = Convert.ToDateTime(www.text);

    }
    #endregion

    #region JSON 테스트, TIME 테스트
    void jsonTest()
    {
        string version = "{\"version\":\"" + PlayerPrefs.GetString("version") + "\"}";  //키가 없으면 원하는 값을 내보낼 수 없음
        Dictionary<string, string> headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/json");

        byte[] versionBytes = System.Text.Encoding.ASCII.GetBytes(version.ToCharArray());

        // Passing body bytes and headers makes WWW send a POST with a JSON content type.
        WWW www = new WWW("http://" + testServer + "/test.php", versionBytes, headers);

        StartCoroutine(waitforRequest(www));
    }

    

    IEnumerator waitforRequest(WWW www)
    {
        yield return www;
    }
    #endregion

	public static double NtpTime( )
 {
            try
            {
                // NTP message size - 16 bytes of the digest (RFC 2030)
                byte[] ntpData = new byte[48];

                //Setting the Leap Indicator, Version Number and Mode values
                ntpData[0] = 0x1B; //LI = 0 (no warning), VN = 3 (IPv4 only), Mode = 3 (Client Mode)

                IPAddress[] addresses = Dns.GetHostEntry(testServer).AddressList;

                //The UDP port number assigned to NTP is 123
                IPEndPoint ipEndPoint = new IPEndPoint(addresses[0], 123);
                //NTP uses UDP

                // Disposed when the try block ends, also when send or receive throws.
                using Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                socket.Connect(ipEndPoint);

                // If no reply arrives within 4000 ms, Receive throws and the catch below returns
                // LocalTime.
                socket.ReceiveTimeout = 4000;

                socket.Send(ntpData);

                socket.Receive(ntpData);

                socket.Close();

                //Offset to get to the "Transmit Timestamp" field (time at which the reply 
                //departed the server for the client, in 64-bit timestamp format."
                const byte serverReplyTime = 40;

                //Get the seconds part
                ulong intPart = (ulong)ntpData[serverReplyTime] << 24 | (ulong)ntpData[serverReplyTime + 1] << 16 | (ulong)ntpData[serverReplyTime + 2] << 8 | ntpData[serverReplyTime + 3];

                //Get the seconds fraction
                ulong fractPart = (ulong)ntpData[serverReplyTime + 4] << 24 | (ulong)ntpData[serverReplyTime + 5] << 16 | (ulong)ntpData[serverReplyTime + 6] << 8 | ntpData[serverReplyTime + 7];

                // Seconds become milliseconds, and the 32-bit fraction is scaled by 1000/2^32. For
                // example, intPart 10 with fractPart 0x80000000 gives 10000 + 500 = 10500.
                var milliseconds = (intPart * 1000) + ((fractPart * 1000) / 0x100000000L);

                return milliseconds;


            }
            catch (Exception)
            {
                // Any failure in DNS lookup, send or receive returns the device clock's UTC time on
                // the same 1900-based millisecond scale.
                return LocalTime();
            }
        }

    /// <summary>
    /// Counts from 1900-01-01 UTC, the NTP epoch, so the result lies on the same scale as NtpTime.
    /// </summary>
    public static double LocalTime()
    {
        return (DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
    }

#region 캡챠 라이브러리

    public void btnCustomEventTest()
    {
    }

    public void btnInAppTest()
    {
    }

    public void btnUserTest()
    {
    }

    public void btnSceneChangeBtn()
    {
        // Loads TestScene when the active scene is Main, and loads Main from any other scene.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Main"))
            UnityEngine.SceneManagement.SceneManager.LoadScene("TestScene");
        else
            UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
    }

    public void btnCaptureToFile()
    {
        RTShareManager.instance.CaptureTargetScreen(false, true);
    }
    public void btnCaptureToRawImage()
    {
        RTShareManager.instance.CaptureTargetScreen(true, false);
    }

    public void btnShare()
    {
        RTShareManager.instance.OnShareButton();
    }
#endregion

#region 치트기능

    public void btnCheatMoney()
    {
        
    }

    public void btnResetMoney()
    {
        
    }

    public void btnWarJump()
    {

    }
#endregion

    /// <summary>
    /// Runs only when isViewTextureSizeLog is set. It sums and lists the runtime memory of loaded
    /// textures and writes them all in a single Debug.Log call.
    /// </summary>
    void Start()
    {
        if (!isViewTextureSizeLog)
            return;

        UnityEngine.Object[] objects;
        objects = Resources.FindObjectsOfTypeAll(typeof(Texture));

        System.Text.StringBuilder sb = new System.Text.StringBuilder(string.Empty);
        long totalMemSize = 0;

        // Walks the array backwards, so the entry number objects.Length - i counts up from 1; with
        // 3 objects, index 2 is #1.
        for (int i = objects.Length - 1; i >= 0; i--)
        {
            // Textures whose names start with "d_" are left out of both the listing and the total.
            if (!objects[i].name.StartsWith("d_"))    //일부 텍스쳐를 제외
            {
                totalMemSize += UnityEngine.Profiling.Profiler.GetRuntimeMemorySizeLong(objects[i]);
                
                sb.Append(typeof(Texture).ToString());
                sb.Append(" Size#");
                sb.Append(objects.Length - i);
                sb.Append(" : ");
                sb.Append(objects[i].name);
                sb.Append(" / Instance ID: ");
                sb.Append(objects[i].GetInstanceID());
                sb.Append(" / Mem : ");
                sb.Append(UnityEngine.Profiling.Profiler.GetRuntimeMemorySizeLong(objects[i]).ToString());
                sb.Append("B / Total : ");
                // Running total in KB using integer division, e.g. 1500 bytes shows as 1KB.
                sb.Append(totalMemSize / 1024);
                sb.Append("KB ");
                sb.Append("\n");
            }
        }
        Debug.Log(sb.ToString());

        
    }

    
}
