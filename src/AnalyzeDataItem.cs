/*
 * Holds one row of analysis results, a sampling time plus seven string items, and fronts an
 * AnalyzeFileIO object that every other member uses to read and write the analysis, reflow and
 * oven settings tables. Most methods pass straight through to it. SetTemp and SetLength turn
 * one-based zone numbers into zero-based indexes, and SaveFile and ReadFile each run three table
 * operations in a fixed order. IsJudgementOkAll links the two halves by checking the held items
 * against the judgement ranges kept by the file IO object.
 */
using System;
using System.Collections;

namespace DS10
{
    public class AnalyzeDataItem
    {
        private string mSamplingTime;
        /// <summary>
        /// Number of slots in mItem; Copy and IsJudgementOkAll loop over exactly this many entries,
        /// and judgeOrder has one entry for each slot.
        /// </summary>
        private const int LIST_ITEM_NO = 7;
        private String[] mItem;

        private AnalyzeFileIO mAnalyzeFileIO;

        /// <summary>
        /// Judgement indexes passed to IsJudgement; IsJudgementOkAll pairs them with item slots 1
        /// through 5 in this order.
        /// </summary>
        public const int JUDGE_PREHEAT_INDEX   = 0;
        public const int JUDGE_DIP1_TEMP_INDEX = 1;
        public const int JUDGE_DIP2_TEMP_INDEX = 2;
        public const int JUDGE_DIP1_TIME_INDEX = 3;
        public const int JUDGE_DIP2_TIME_INDEX = 4;

        public AnalyzeDataItem()
        {
            mSamplingTime = string.Empty;
            // Slots start as null, so IsData reports false until slot 0 is filled.
            mItem = new string[LIST_ITEM_NO];
            // Each instance creates its own file IO object, and all the table methods below
            // delegate to it.
            mAnalyzeFileIO = new AnalyzeFileIO();
        }

        /// <summary>
        /// Copies the sampling time and the seven item strings one by one into this instance's own
        /// array, so later changes to the source array don't show here. The file IO object is not
        /// copied. The source array needs at least seven entries.
        /// </summary>
        public void Copy(AnalyzeDataItem item)
        {
            mSamplingTime = item.mSamplingTime;
            for (int i=0; i<LIST_ITEM_NO; i++)
            {
                mItem[i] = item.mItem[i];
            }
        }

        public string SamplingTime { get { return mSamplingTime; } set { mSamplingTime = value; } }
        public String[] Item { get { return mItem; } set { mItem = value; } }

        /// <summary>
        /// A row counts as holding data when its first item is set; the other slots are not
        /// checked.
        /// </summary>
        public bool IsData()
        {
            if (mItem[0] == null)
            {
                return false;
            }
            return true;
        }
        public void Read()
        {
            mAnalyzeFileIO.Read();
        }

        public void Write()
        {
            mAnalyzeFileIO.SaveDB();
        }

        /// <summary>
        /// Writes the three tables to the same file name in this order. Only the oven table's
        /// result is returned; the results of the first two writes are dropped.
        /// </summary>
        public bool SaveFile(string fileName)
        {
            mAnalyzeFileIO.saveAnalyzeTblToFile(fileName);
            mAnalyzeFileIO.saveReflowTblToFile(fileName);
            return mAnalyzeFileIO.saveOvenTblToFile(fileName);
        }

        /// <summary>
        /// Reads in a different order from SaveFile (analysis, oven, reflow) and returns only the
        /// reflow read's result.
        /// </summary>
        public bool ReadFile(string fileName)
        {
            mAnalyzeFileIO.readAnalyzeTblToFile(fileName);
            mAnalyzeFileIO.readOvenTblToFile(fileName);
            return mAnalyzeFileIO.readReflowTblToFile(fileName);
        }

        public void GetValue(System.Collections.ArrayList arrayList)
        {
            mAnalyzeFileIO.getValueFromAnalyzeSetTbl(arrayList);
        }

        public void GetRange(System.Collections.ArrayList arrayList)
        {
            mAnalyzeFileIO.getRangeFromAnalyzeSetTbl(arrayList);
        }
        public void GetJudgementRange(System.Collections.ArrayList arrayList)
        {
            mAnalyzeFileIO.getJudgementRangeFromAnalyzeSetTbl(arrayList);
        }

        public void GetRangeType(System.Collections.ArrayList arrayList)
        {
            mAnalyzeFileIO.getRangeTypeFromAnalyzeSetTbl(arrayList);
        }

        public void GetUnit(System.Collections.ArrayList arrayList)
        {
            mAnalyzeFileIO.getUnitFromAnalyzeSetTbl(arrayList);
        }

        public void GetTitle(System.Collections.ArrayList arrayList)
        {
            mAnalyzeFileIO.getTitleFromAnalyzeSetTbl(arrayList);
        }
        public void SetValue(int index, string data)
        {
            mAnalyzeFileIO.setValueFormAnalyzeSetTbl_WhereIndex(index, data);
        }
        public void SetRange(int index, string data)
        {
            mAnalyzeFileIO.setRangeFormAnalyzeSetTbl_WhereIndex(index, data);
        }
        public void SetRangeType(int index, string data)
        {
            mAnalyzeFileIO.setRangeTypeFormAnalyzeSetTbl_WhereIndex(index, data);
        }
        public bool IsJudgement(int index, string value)
        {
            return mAnalyzeFileIO.IsJudgement(index, value);
        }

        public string GetDate()
        {
            return mAnalyzeFileIO.getDateFromReflowSetTbl();
        }
        public void SetDate(string date)
        {
            mAnalyzeFileIO.setDateFormReflowSetTbl(date);
        }
        public string GetName()
        {
            return mAnalyzeFileIO.getNameFromReflowSetTbl();
        }
        public string GetMachineName()
        {
            return mAnalyzeFileIO.getMachineNameFromReflowSetTbl();
        }
        public string GetConvSpeed()
        {
            return mAnalyzeFileIO.getConvSpeedFromReflowSetTbl();
        }
        public string GetO2Conc()
        {
            return mAnalyzeFileIO.getO2ConcFromReflowSetTbl();
        }

        public string GetPreheatNumber()
        {
            return mAnalyzeFileIO.getPreheatNumberFromReflowSetTbl();
        }

        public void SetReflowData(string date, string measurer, string machineName, string convSpeed, string O2Conc, string PreheatNum)
        {
            mAnalyzeFileIO.setDateFormReflowSetTbl(date);
            mAnalyzeFileIO.setNameFormReflowSetTbl(measurer);
            mAnalyzeFileIO.setMachineNameFormReflowSetTbl(machineName);
            mAnalyzeFileIO.setConvSpeedFormReflowSetTbl(convSpeed);
            mAnalyzeFileIO.setO2ConcFormReflowSetTbl(O2Conc);
            mAnalyzeFileIO.setPreheatNumberFormReflowSetTbl(PreheatNum);
        }

        public void GetTemp(System.Collections.ArrayList arrayList)
        {
            mAnalyzeFileIO.getTempFromOvenSetTbl(arrayList);
        }

        public void GetLength(System.Collections.ArrayList arrayList)
        {
            mAnalyzeFileIO.getLengthFromOvenSetTbl(arrayList);
        }

        /// <summary>
        /// Zones are numbered from 1, so zone 1 maps to table index 0 and zone 3 to index 2.
        /// </summary>
        public void SetTemp(int zoneNum, string data)
        {
            int index = zoneNum - 1;
            mAnalyzeFileIO.setTempFormOvenSetTbl_WhereIndex(index, data);
        }

        public void SetLength(int zoneNum, string data)
        {
            int index = zoneNum - 1;
            mAnalyzeFileIO.setLengthFormOvenSetTbl_WhereIndex(index, data);
        }
        public int GetFullLength(int PreheatNum)
        {
            return mAnalyzeFileIO.getFullLengthFromOvenTbl(PreheatNum);
        }
        /// <summary>
        /// Each position in judgeOrder stands for an item slot, and -1 marks slots 0 and 6, which
        /// are skipped. For example, Item[1] is judged against the preheat range and Item[5]
        /// against the second dip time range. The loop stops at the first failing judgement, so the
        /// result is true only when all five pass.
        /// </summary>
        public bool IsJudgementOkAll()
        {
            int[] judgeOrder = new int[] {-1, JUDGE_PREHEAT_INDEX, 
                JUDGE_DIP1_TEMP_INDEX, JUDGE_DIP2_TEMP_INDEX, JUDGE_DIP1_TIME_INDEX, JUDGE_DIP2_TIME_INDEX,
            -1
            };

            bool isJudgeOkAll = true;  // NG니 Ok였는지 리턴값의 초기값은 Ok

            for (int i = 0; i < LIST_ITEM_NO; i++)
            {
                // Skipped slots leave the flag unchanged, so slot 0 can't trigger the break and
                // slot 6 can't change the result.
                if (judgeOrder[i] >= 0)
                {
                    isJudgeOkAll = IsJudgement(judgeOrder[i], Item[i]);
                }

                if (isJudgeOkAll == false)  // NG니?
                {
                    break;  // break out of for
                }
            }
            return isJudgeOkAll;
        }
    }
}
