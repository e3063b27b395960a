using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Text;
using System.Xml;
using UnityEngine;
using ZeroFormatter;
using static PriroNex.Common.LocalData;

namespace PriroNex.Common
{
    /// <summary>
    /// Fills the design tables. The source of each table is the XML file Resources/Data/{row type},
    /// one element per row whose attributes are the row's [Index] property names.
    /// </summary>
    public static class LocalDataReader
    {
        /// <summary>
        /// forPublish: the device build, whose tables come from the bundles in StreamingAssets.
        /// forCreateTest: also writes those bundles from the source tables, one bundle per table
        /// holding each row serialized on its own.
        /// </summary>
        public static void InitialDatas(bool forCreateTest, bool forPublish)
        {
            Load<CommonData>(forCreateTest, forPublish);
            Load<ProductData>(forCreateTest, forPublish);
            Load<DiamondByTimeData>(forCreateTest, forPublish);
            Load<TeamData>(forCreateTest, forPublish);
            Load<PlayerData>(forCreateTest, forPublish);
            Load<TribeGradeGrowthData>(forCreateTest, forPublish);
            Load<LeagueData>(forCreateTest, forPublish);
            Load<BussinessData>(forCreateTest, forPublish);
            Load<ScoutData>(forCreateTest, forPublish);
            Load<PlayerStarData>(forCreateTest, forPublish);
            Load<MatchEventData>(forCreateTest, forPublish);
            Load<ItemsBySlotData>(forCreateTest, forPublish);
            Load<SlotsItemData>(forCreateTest, forPublish);
            Load<SlotsGroupData>(forCreateTest, forPublish);
            Load<StoryData>(forCreateTest, forPublish);
            Load<DialogData>(forCreateTest, forPublish);
            Load<GoodsData>(forCreateTest, forPublish);
            Load<TableItemData>(forCreateTest, forPublish);
            Load<PositionAttribData>(forCreateTest, forPublish);
            Load<MatchTalkData>(forCreateTest, forPublish);
            Load<MatchMoraleData>(forCreateTest, forPublish);
            Load<WorkData>(forCreateTest, forPublish);
        }

        static void Load<T>(bool forCreateTest, bool forPublish)
        {
            string name = typeof(T).Name;
            if (forPublish)
            {
                CommonLocal.Instance.LoadFile<T>(name);
                return;
            }
            List<T> rows = new List<T>();
            TextAsset source = Resources.Load("Data/" + name) as TextAsset;
            using (XmlReader reader = XmlReader.Create(new StringReader(source.text)))
            {
                reader.MoveToContent();
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        SecurityElement node = new SecurityElement(reader.Name);
                        while (reader.MoveToNextAttribute())
                        {
                            node.AddAttribute(reader.Name, reader.Value);
                        }
                        rows.Add(CommonManager.GenerateTData<T>(node));
                    }
                }
            }
            DataCache<T>.Instance.Initial(rows);
            if (forCreateTest)
            {
                WriteBundle(name, rows);
            }
        }

        /// <summary>
        /// The bundle layout that AssetBundle.LoadFromMemory reads: the asset count, then each
        /// asset's name and bytes, each with its length before it (int32, little-endian).
        /// </summary>
        static void WriteBundle<T>(string name, List<T> rows)
        {
            Directory.CreateDirectory(Application.streamingAssetsPath);
            using (BinaryWriter bw = new BinaryWriter(File.Create(Path.Combine(Application.streamingAssetsPath, name + ".unity3d"))))
            {
                bw.Write(rows.Count);
                for (int i = 0; i < rows.Count; i++)
                {
                    byte[] asset_name = Encoding.UTF8.GetBytes(name + i);
                    byte[] data = ZeroFormatterSerializer.Serialize(rows[i]);
                    bw.Write(asset_name.Length);
                    bw.Write(asset_name);
                    bw.Write(data.Length);
                    bw.Write(data);
                }
            }
        }
    }
}
