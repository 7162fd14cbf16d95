/*
 * Keeps a list of controllers, each paired with a removal condition, and updates them every frame.
 * Before updating, every entry whose condition now returns true is dropped, so a removed
 * controller gets no final update and Disable is not called on it.
 */
using System;
using System.Collections.Generic;

namespace _Project.Develop.Runtime.Gameplay.Controllers
{
    public class ControllersUpdateService
    {
        private List<ControllersToReason> _controllers = new();

        public void Add(Controller controller, Func<bool> removeReason)
        {
            _controllers.Add(new ControllersToReason(controller, removeReason));
        }

        public void Update(float deltaTime)
        {
            _controllers.RemoveAll(item => item.RemoveReason());

            foreach (ControllersToReason item in _controllers)
            {
                item.Controller?.Update(deltaTime);
            }
        }
    }
    
    public class ControllersToReason
    {
        public Controller Controller { get; }
        public Func<bool> RemoveReason { get; }

        public ControllersToReason(Controller controller, Func<bool> removeReason)
        {
            Controller = controller;
            RemoveReason = removeReason;
        }
    }
}
