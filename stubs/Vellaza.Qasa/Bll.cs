// Stand-in for the host application's library Vellaza.Qasa (data access), keeping lists in XML files.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Vellaza.Qasa.BusinessEntities;

namespace Vellaza.Qasa.Bll
{
    public static class QasaData
    {
        static string myFolder;
        public static string Folder
        {
            get => myFolder ??= Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFolder"] ?? "Data");
            set => myFolder = value;
        }
        public static List<T> Load<T>()
        {
            string f = Path.Combine(Folder, typeof(T).Name + ".xml");
            if (!File.Exists(f)) f = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Seed", typeof(T).Name + ".xml");
            if (!File.Exists(f)) return new List<T>();
            using (var s = File.OpenRead(f)) return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(s);
        }
        public static void Save<T>(List<T> list)
        {
            Directory.CreateDirectory(Folder);
            using (var s = File.Create(Path.Combine(Folder, typeof(T).Name + ".xml"))) new XmlSerializer(typeof(List<T>)).Serialize(s, list);
        }
        public static int NewId<T>(List<T> list, Func<T, int> id) => list.Select(id).DefaultIfEmpty().Max() + 1;
    }

    public static class ProductItemManager
    {
        public static int GetProductItemId(int productId) => QasaData.Load<ProductItem>().FirstOrDefault(x => x.mProductId == productId)?.mId ?? 0;

        public static ProductItem GetItem(int id)
        {
            var i = QasaData.Load<ProductItem>().FirstOrDefault(x => x.mId == id);
            if (i == null) return null;
            var c = new ProductItemCriteria { mProductItem = id };
            i.mProductItemPurchaseCollection = ProductItemPurchaseManager.GetList(c);
            i.mProductItemSalesCollection = ProductItemSalesManager.GetList(c);
            i.mProductItemCashDisbursementCollection = ProductItemCashDisbursementManager.GetList(c);
            i.mProductItemCashReceiptsCollection = ProductItemCashReceiptsManager.GetList(c);
            return i;
        }

        public static int Save(ProductItem item)
        {
            var all = QasaData.Load<ProductItem>();
            if (item.mId == 0) item.mId = QasaData.NewId(all, x => x.mId);
            all.RemoveAll(x => x.mId == item.mId);
            all.Add(item);
            QasaData.Save(all);
            SaveLines(item.mId, item.mProductItemPurchaseCollection, item.mProductItemPurchaseCollectionDeleted);
            SaveLines(item.mId, item.mProductItemSalesCollection, item.mProductItemSalesCollectionDeleted);
            SaveLines(item.mId, item.mProductItemCashDisbursementCollection, item.mProductItemCashDisbursementCollectionDeleted);
            SaveLines(item.mId, item.mProductItemCashReceiptsCollection, item.mProductItemCashReceiptsCollectionDeleted);
            return item.mId;
        }

        // A null collection leaves that kind unchanged.
        static void SaveLines<T>(int id, List<T> current, List<T> deleted) where T : ProductItemLine
        {
            var all = QasaData.Load<T>();
            all.RemoveAll(x => deleted?.Any(d => d.mId == x.mId) == true);
            foreach (var l in current ?? new List<T>())
            {
                l.mProductItem = id;
                if (l.mId == 0) l.mId = QasaData.NewId(all, x => x.mId);
                all.RemoveAll(x => x.mId == l.mId);
                all.Add(l);
            }
            QasaData.Save(all);
        }
    }

    public class ProductItemLineManager<C, T> where C : List<T>, new() where T : ProductItemLine
    {
        public static C GetList(ProductItemCriteria c)
        {
            var r = new C();
            r.AddRange(QasaData.Load<T>().Where(x => x.mProductItem == c.mProductItem));
            return r;
        }
    }
    public class ProductItemPurchaseManager : ProductItemLineManager<ProductItemPurchaseCollection, ProductItemPurchase> { }
    public class ProductItemSalesManager : ProductItemLineManager<ProductItemSalesCollection, ProductItemSales> { }
    public class ProductItemCashDisbursementManager : ProductItemLineManager<ProductItemCashDisbursementCollection, ProductItemCashDisbursement> { }
    public class ProductItemCashReceiptsManager : ProductItemLineManager<ProductItemCashReceiptsCollection, ProductItemCashReceipts> { }

    public static class TransactionBookDetailsManager
    {
        // Account code, name and flags come from the chart of accounts.
        public static TransactionBookDetailsCollection GetList(TransactionBookDetailsCriteria c)
        {
            var accounts = QasaData.Load<ChartOfAccount>();
            var r = new TransactionBookDetailsCollection();
            foreach (var d in QasaData.Load<TransactionBookDetails>().Where(x => x.mTransactionBookId == c.mTransactionBookId).OrderBy(x => x.mNoSequence))
            {
                var a = accounts.First(x => x.mId == d.mChartOfAccountId);
                d.mChartOfAccountIdCode = a.mCode; d.mChartOfAccountIdName = a.mName; d.mNormalBalance = a.mNormalBalance; d.mIsPayable = a.mIsPayable;
                r.Add(d);
            }
            return r;
        }
    }
}
