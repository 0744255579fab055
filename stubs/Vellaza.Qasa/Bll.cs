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
            string file = Path.Combine(Folder, typeof(T).Name + ".xml");
            if (!File.Exists(file)) file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Seed", typeof(T).Name + ".xml");
            if (!File.Exists(file)) return new List<T>();
            using (var stream = File.OpenRead(file)) return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(stream);
        }
        public static void Save<T>(List<T> list)
        {
            Directory.CreateDirectory(Folder);
            using (var stream = File.Create(Path.Combine(Folder, typeof(T).Name + ".xml"))) new XmlSerializer(typeof(List<T>)).Serialize(stream, list);
        }
        public static int NewId<T>(List<T> list, Func<T, int> id) => list.Select(id).DefaultIfEmpty().Max() + 1;
    }

    public static class ProductItemManager
    {
        public static int GetProductItemId(int productId) => QasaData.Load<ProductItem>().FirstOrDefault(x => x.mProductId == productId)?.mId ?? 0;

        public static ProductItem GetItem(int id)
        {
            var item = QasaData.Load<ProductItem>().FirstOrDefault(x => x.mId == id);
            if (item == null) return null;
            var criteria = new ProductItemCriteria { mProductItem = id };
            item.mProductItemPurchaseCollection = ProductItemPurchaseManager.GetList(criteria);
            item.mProductItemSalesCollection = ProductItemSalesManager.GetList(criteria);
            item.mProductItemCashDisbursementCollection = ProductItemCashDisbursementManager.GetList(criteria);
            item.mProductItemCashReceiptsCollection = ProductItemCashReceiptsManager.GetList(criteria);
            return item;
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
            foreach (var line in current ?? new List<T>())
            {
                line.mProductItem = id;
                if (line.mId == 0) line.mId = QasaData.NewId(all, x => x.mId);
                all.RemoveAll(x => x.mId == line.mId);
                all.Add(line);
            }
            QasaData.Save(all);
        }
    }

    public class ProductItemLineManager<C, T> where C : List<T>, new() where T : ProductItemLine
    {
        public static C GetList(ProductItemCriteria criteria)
        {
            var list = new C();
            list.AddRange(QasaData.Load<T>().Where(x => x.mProductItem == criteria.mProductItem));
            return list;
        }
    }
    public class ProductItemPurchaseManager : ProductItemLineManager<ProductItemPurchaseCollection, ProductItemPurchase> { }
    public class ProductItemSalesManager : ProductItemLineManager<ProductItemSalesCollection, ProductItemSales> { }
    public class ProductItemCashDisbursementManager : ProductItemLineManager<ProductItemCashDisbursementCollection, ProductItemCashDisbursement> { }
    public class ProductItemCashReceiptsManager : ProductItemLineManager<ProductItemCashReceiptsCollection, ProductItemCashReceipts> { }

    public static class TransactionBookDetailsManager
    {
        // Account code, name and flags come from the chart of accounts.
        public static TransactionBookDetailsCollection GetList(TransactionBookDetailsCriteria criteria)
        {
            var accounts = QasaData.Load<ChartOfAccount>();
            var list = new TransactionBookDetailsCollection();
            foreach (var line in QasaData.Load<TransactionBookDetails>().Where(x => x.mTransactionBookId == criteria.mTransactionBookId).OrderBy(x => x.mNoSequence))
            {
                var account = accounts.First(x => x.mId == line.mChartOfAccountId);
                line.mChartOfAccountIdCode = account.mCode; line.mChartOfAccountIdName = account.mName; line.mNormalBalance = account.mNormalBalance; line.mIsPayable = account.mIsPayable;
                list.Add(line);
            }
            return list;
        }
    }
}
