/*
 * Produces a fixed-ratio sequence of true/false outcomes that persists through PlayerPrefs. Init
 * restores the saved sequence, or calls Create when none exists or the ratio changed; NextProb
 * then consumes one entry per call and regenerates once all are used. For prob 30 and probTotal
 * 100, each run of 100 calls yields exactly 30 true results in shuffled order. The stored bytes
 * are XORed with xorEnc, so the same xor value must be passed to Init every session.
 */
using UnityEngine;
using System;

public class FixedProbability
{
    #region private field valiable
    private byte[] probData;
    private string saveKey;
    private int currProb;
    private byte xorEnc = 0x7f;
    #endregion

    #region private valiable
    private int probIndex = -1;
    private int maxProb = 100;
    #endregion

    #region get set
    public byte XorValue
    {
        set
        {
            xorEnc = value;
        }
    }
    #endregion

    #region public Functions
    public void Init(string key, int prob, int probTotal, byte xor)
    {
        // Set before Create can run, since Create encodes the bytes with xorEnc.
        XorValue = xor;
        saveKey = key;
        // 저장된 값이 있는 경우.
        if (PlayerPrefs.HasKey(saveKey + "s"))
        {
            int index = PlayerPrefs.GetInt(saveKey + "i", probIndex);
            int current = PlayerPrefs.GetInt(saveKey + "c", currProb);
            int maxP = PlayerPrefs.GetInt(saveKey + "m", maxProb);
            string data = PlayerPrefs.GetString(saveKey + "s");
            // Saved data is reused only when both the ratio and the total match the arguments.
            if (current != prob || maxP != probTotal)
            {
                // 한도가 바뀌었을 때, 문자열 다시 생성.
                Create(prob, probTotal);
            }
            else
            {
                // 기존 데이터 사용.
                probIndex = index;
                currProb = current;
                maxProb = maxP;
                probData = Convert.FromBase64String(data);
            }
        }
        else
        {
            Create(prob, probTotal);
        }
    }

    public bool NextProb()
    {
        // Once the last entry is consumed, a fresh shuffled sequence is built and the index reset
        // to -1.
        if (probData.Length <= probIndex + 1)
        {
            Create(currProb, maxProb);
        }
        probIndex++;
        // Saving the index on every call lets a restart resume mid-sequence.
        PlayerPrefs.SetInt(saveKey + "i", probIndex);
        return (0x7f <= XorData(probData[probIndex]));
    }
    #endregion

    #region private function
    private void Create(int prob, int probTotal)
    {
        currProb = prob;
        maxProb = probTotal;
        probData = new byte[probTotal];
        for (int i = 0; i < probTotal; i++)
        {
            // Integer Range excludes its upper bound, so true entries fall in 127 to 254 and false
            // entries in 0 to 125, on either side of the 0x7f test.
            if (i < currProb)
            {
                probData[i] = (byte)UnityEngine.Random.Range(0x7f, 255);
            }
            else
            {
                probData[i] = (byte)UnityEngine.Random.Range(0x00, 0x7e);
            }
        }
        // 데이터 섞기.
        RandomArray(probData);
        // 배열에 xor연산.
        XorArray(probData);
        // base64로 변환
        string encoded = Convert.ToBase64String(probData);
        probIndex = -1;
        PlayerPrefs.SetInt(saveKey + "i", probIndex);
        PlayerPrefs.SetString(saveKey + "s", encoded);
        PlayerPrefs.SetInt(saveKey + "c", currProb);
        PlayerPrefs.SetInt(saveKey + "m", maxProb);
    }

    /// <summary>
    /// 배열 자체를 섞음.
    /// </summary>
    /// <param name="arr"></param>
    private void RandomArray(byte[] arr)
    {
        int length = arr.Length;
        for (int i = length - 1; 0 < i; i--)
        {
            int swapIndex = UnityEngine.Random.Range(0, i);
            byte work = arr[i];
            arr[i] = arr[swapIndex];
            arr[swapIndex] = work;
        }
    }

    private void XorArray(byte[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = (byte)(data[i] ^ xorEnc);
        }
    }

    private byte XorData(byte data)
    {
        return (byte)(data ^ xorEnc);
    }
    #endregion
}
