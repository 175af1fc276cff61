// Stands in for Autodesk Revit's API (RevitAPI.dll): see README.md.
using System;

namespace Autodesk.Revit.DB
{
    public enum TransactionStatus
    {
        Uninitialized = 0,
        Started = 1,
        RolledBack = 2,
        Committed = 3,
        Pending = 4,
        Error = 5,
        Proceed = 6,
    }

    // A transaction keeps its status and makes its document modifiable while it is open; there is no undo.
    public class Transaction : IDisposable
    {
        private readonly Document _document;
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public Transaction(Document document, string name)
        {
            _document = document;
            Name = name;
        }

        public string Name { get; private set; }

        public TransactionStatus Start()
        {
            if (_document.OpenTransaction != null)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document has a transaction open already.");
            if (string.IsNullOrEmpty(Name))
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has no name.");
            _document.OpenTransaction = this;
            return _status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() => End(TransactionStatus.Committed);

        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        private TransactionStatus End(TransactionStatus status)
        {
            if (_status != TransactionStatus.Started)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            if (_document.OpenSubTransactions.Count > 0)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A sub-transaction is still open.");
            _document.OpenTransaction = null;
            return _status = status;
        }

        public void Dispose()
        {
            if (_status == TransactionStatus.Started) RollBack();
        }
    }

    public class SubTransaction : IDisposable
    {
        private readonly Document _document;
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        public SubTransaction(Document document) { _document = document; }

        public TransactionStatus Start()
        {
            if (_document.OpenTransaction == null)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A sub-transaction can only be started inside an open transaction.");
            _document.OpenSubTransactions.Push(this);
            return _status = TransactionStatus.Started;
        }

        public TransactionStatus Commit() => End(TransactionStatus.Committed);

        public TransactionStatus RollBack() => End(TransactionStatus.RolledBack);

        private TransactionStatus End(TransactionStatus status)
        {
            if (_status != TransactionStatus.Started || _document.OpenSubTransactions.Peek() != this)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The sub-transaction is not the one open.");
            _document.OpenSubTransactions.Pop();
            return _status = status;
        }

        public void Dispose()
        {
            if (_status == TransactionStatus.Started) RollBack();
        }
    }

    public class TransactionGroup : IDisposable
    {
        private readonly Document _document;
        private TransactionStatus _status = TransactionStatus.Uninitialized;

        /// <summary>
        /// The name is not kept here, while Revit keeps a transaction group's name.
        /// </summary>
        public TransactionGroup(Document document, string name)
        {
            _document = document;
        }

        public TransactionStatus Start()
        {
            if (_document.OpenTransaction != null)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A group cannot start while a transaction is open.");
            return _status = TransactionStatus.Started;
        }

        /// <summary>
        /// Only the status changes here, while Revit merges the group's committed transactions into
        /// one undo step.
        /// </summary>
        public TransactionStatus Assimilate() => End(TransactionStatus.Committed);

        private TransactionStatus End(TransactionStatus status)
        {
            if (_status != TransactionStatus.Started)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction group has not been started.");
            if (_document.OpenTransaction != null)
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("A transaction of the group is still open.");
            return _status = status;
        }

        /// <summary>
        /// Only the status changes here, while Revit rolls back the group's committed transactions
        /// when a started group is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_status == TransactionStatus.Started) _status = TransactionStatus.RolledBack;
        }
    }
}
