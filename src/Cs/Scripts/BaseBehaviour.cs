using UnityEngine;

namespace DevelopeCommon
{
    // 매니저가 Process 로 돌리는 오브젝트. SetOperation 으로 켜고 끈다
    public abstract class BaseBehaviour : MonoBehaviour
    {
        protected Transform _transform;
        protected GameObject _gameobject;

        public bool IsOperation { get; private set; }

        void Awake()
        {
            _transform = this.transform;
            _gameobject = this.gameObject;

            DoAwake();
        }

        void Start()
        {
            DoStart();
        }

        void OnDestroy()
        {
            DoOnDestroy();
        }

        public void SetOperation(bool is_operation)
        {
            IsOperation = is_operation;

            if (is_operation)
            {
                DoReset();
            }

            DoSetOperation(is_operation);
        }

        public void Process()
        {
            DoProcess();
        }

        protected abstract void DoAwake();
        protected abstract void DoStart();
        protected abstract void DoOnDestroy();
        protected abstract void DoReset();
        protected abstract void DoProcess();
        protected abstract void DoLateProcess();
        protected abstract void DoSetOperation(bool isOperation);
    }
}
